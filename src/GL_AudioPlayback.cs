/*
 * Plays pooled GL_Audio objects under this transform and ticks them every frame. Each one whose
 * DoUpdate returns false is recycled, and any deactivated elsewhere is dropped from the list. One
 * background-music instance is tracked separately but also lives in the ticked list; it is chosen
 * by game mode and restarted only when that mode's clip differs or the current one is inactive.
 * The sound switch only decides whether Play starts the AudioSource, and the object is still taken
 * from the pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音播放: 音效开关, 背景音乐开关与切换
/// </summary>
public class GL_AudioPlayback : Mono_Singleton<GL_AudioPlayback>
{
    private bool _isAudio = true;
    private bool _isBGM = true;

    private GL_Audio _bgmPrefab;
    private GL_Audio _bgm;
    private List<GL_Audio> _audioList = new List<GL_Audio>();

    public void AudioOnOff(bool set)
    {
        _isAudio = set;
    }

    public void BGMOnOff(bool set)
    {
        _isBGM = set;
        if (set)
        {
            BGM_Refresh();
        }
        else
        {
            BGM_Stop();
        }
    }

    /// <summary>
    /// 按当前模式播放背景音乐 (已在播放则不变)
    /// </summary>
    public void BGM_Refresh()
    {
        if (!_isBGM)
        {
            return;
        }
        EAudioType type = Mono_Singleton<GL_Game>._instance.GameMode == EGameMode.Gold ? EAudioType.GoldMode : EAudioType.BGM;
        GL_Audio prefab = Mono_Singleton<GL_Scene_Refresh>._instance.GetAudioClip(type);
        // Prefabs are compared rather than instances, so switching from normal to gold mode
        // replaces the music while re-entering the same mode keeps it.
        if (_bgm != null && _bgm._isActivate && _bgmPrefab == prefab)
        {
            return;
        }
        BGM_Stop();
        _bgmPrefab = prefab;
        _bgm = Play(prefab, true);
    }

    public void BGM_Stop()
    {
        if (_bgm != null)
        {
            // Removed from the list first so that Update does not tick or recycle it again.
            _audioList.Remove(_bgm);
            _bgm.Resource_Destory();
            _bgm = null;
        }
    }

    /// <summary>
    /// 播放音效, 音效关闭时不出声, 仍返回实例
    /// </summary>
    public GL_Audio PlayAudio(GL_Audio audio)
    {
        return Play(audio, _isAudio);
    }

    private GL_Audio Play(GL_Audio audio, bool isPlay)
    {
        GL_Audio target = Mono_Singleton<GL_ResourcePool>._instance.TakeObject(audio);
        target.transform.SetParent(transform);
        target.Play(isPlay);
        if (!_audioList.Contains(target))
        {
            _audioList.Add(target);
        }
        return target;
    }

    private void Update()
    {
        for (int i = _audioList.Count - 1; i >= 0; i--)
        {
            GL_Audio audio = _audioList[i];
            if (!audio._isActivate)
            {
                _audioList.RemoveAt(i);
            }
            else if (!audio.DoUpdate(Time.deltaTime))
            {
                _audioList.RemoveAt(i);
                audio.Resource_Destory();
            }
        }
    }
}
