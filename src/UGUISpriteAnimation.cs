/*
 * Plays the _sprites list once on the Image of the same object, showing each frame for 1/_fps
 * seconds, then calls onFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGUI序列帧动画：在同节点的 Image 上播放一次，播完回调
/// </summary>
public class UGUISpriteAnimation : MonoBehaviour
{
    public List<Sprite> _sprites = new List<Sprite>();
    public float _fps = 10;

    public void Play(Action onFinished)
    {
        // The coroutine runs on this component, so deactivating the object stops it before
        // onFinished is called.
        StartCoroutine(PlayOnce(onFinished));
    }

    private IEnumerator PlayOnce(Action onFinished)
    {
        Image image = GetComponent<Image>();
        for (int i = 0; i < _sprites.Count; i++)
        {
            image.sprite = _sprites[i];
            // At the default _fps of 10, each sprite stays for 0.1 seconds, including the last one
            // before the callback.
            yield return new WaitForSeconds(1f / _fps);
        }
        onFinished();
    }
}
