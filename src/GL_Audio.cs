/*
 * Pooled sound object whose DoUpdate reports false once _life seconds have passed since Play,
 * which lets its owner recycle it.
 */
using UnityEngine;

/// <summary>
/// 音效: 播放 _life 秒后回收 (_life <= 0: 直到 Resource_Destory)
/// </summary>
public class GL_Audio : GL_ObjectBase
{
    public float _life = 1;

    private float _timer;

    public void Play(bool isPlay)
    {
        _timer = 0;
        if (isPlay)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public override bool DoUpdate(float dt)
    {
        if (_life <= 0)
        {
            return true;
        }
        _timer += dt;
        return _timer < _life;
    }

    public override void Resource_Destory()
    {
        // Stops the AudioSource before the object goes back to the pool, so a recycled clip does
        // not keep sounding.
        GetComponent<AudioSource>().Stop();
        base.Resource_Destory();
    }
}
