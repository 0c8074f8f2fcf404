using System;
using System.Collections;
using UnityEngine;

public static class GameInvoke
{
    /// <summary>
    /// 延迟执行: next frame (delay 0) or after delay seconds, as a coroutine on host
    /// </summary>
    public static void UIInvoke(MonoBehaviour host, Action action, float delay = 0)
    {
        host.StartCoroutine(Invoke(action, delay));
    }

    private static IEnumerator Invoke(Action action, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return null;
        }
        action();
    }
}
