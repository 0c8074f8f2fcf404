/*
 * Gives the UI code static helpers: recursive child lookup by name, component fetch, child
 * removal, class-name-to-window-name mapping, coroutine tweens for numbers and text alpha,
 * countdown formatting, and the UI camera.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SUIFW
{
    /// <summary>
    /// Unity帮助脚本
    /// </summary>
    public static class UnityHelper
    {
        /// <summary>
        /// 在整个子树中查找子节点（先查直接子节点，再逐层向下）
        /// </summary>
        public static Transform FindTheChildNode(GameObject goParent, string childName)
        {
            // Transform.Find checks only direct children, or a '/' path. The recursion after it
            // searches depth-first in child order and returns the first match.
            Transform searchTrans = goParent.transform.Find(childName);
            if (searchTrans == null)
            {
                Transform parent = goParent.transform;
                for (int i = 0; i < parent.childCount; i++)
                {
                    searchTrans = FindTheChildNode(parent.GetChild(i).gameObject, childName);
                    if (searchTrans != null)
                    {
                        return searchTrans;
                    }
                }
            }
            return searchTrans;
        }

        /// <summary>
        /// 获取子节点上的脚本，节点不存在时返回null
        /// </summary>
        public static T GetTheChildNodeComponetScripts<T>(GameObject goParent, string childName) where T : Component
        {
            Transform searchTrans = FindTheChildNode(goParent, childName);
            if (searchTrans == null)
            {
                return null;
            }
            // Still returns null when the node exists but has no T component.
            return searchTrans.gameObject.GetComponent<T>();
        }

        /// <summary>
        /// 删除所有子节点
        /// </summary>
        public static void removeChildren(GameObject goParent)
        {
            Transform parent = goParent.transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount does not change
                // while this loop runs.
                UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 窗体名：类名最后一个'_'之后的部分
        /// </summary>
        public static string GetUIName(string className)
        {
            // A name without '_' gives LastIndexOf -1, so the whole class name is returned.
            return className.Substring(className.LastIndexOf('_') + 1);
        }

        /// <summary>
        /// 数字在 seconds 秒内从 start 变到 end，每帧回调当前值，最后回调 end
        /// </summary>
        public static IEnumerator NumChange(int start, int end, float seconds, Action<int> action)
        {
            // The timer grows by each frame's deltaTime. For example, going from 0 to 100 over 1
            // second reports 50 at timer 0.5. The int cast truncates.
            for (float timer = 0; timer < seconds; timer += Time.deltaTime)
            {
                action((int)Mathf.Lerp(start, end, timer / seconds));
                yield return null;
            }
            // This final call sends exactly end, and it is the only call when seconds is 0 or
            // less.
            action(end);
        }

        /// <summary>
        /// 倒计时文本："HHh MMm SSs"、"MMm SSs" 或 "SSs"
        /// </summary>
        public static string GetSecondString(int seconds)
        {
            // For example, 3725 gives 1, 2 and 5, so "01h 02m 05s". 65 gives "01m 05s". 100 or
            // more hours print all their digits.
            int hour = seconds / 3600;
            int min = seconds % 3600 / 60;
            int sec = seconds % 60;
            if (hour > 0)
            {
                return string.Format("{0:D2}h {1:D2}m {2:D2}s", hour, min, sec);
            }
            if (min > 0)
            {
                return string.Format("{0:D2}m {1:D2}s", min, sec);
            }
            return string.Format("{0:D2}s", sec);
        }

        /// <summary>
        /// 文本透明度在 seconds 秒内从 fromAlpha 变到 toAlpha（文本销毁后停止）
        /// </summary>
        public static IEnumerator TextAlpha_Change(Text text, float fromAlpha, float toAlpha, float seconds)
        {
            for (float timer = 0; timer < seconds; timer += Time.deltaTime)
            {
                // Unity's overloaded null check is also true for a destroyed Text, so the fade
                // stops quietly.
                if (text == null)
                {
                    yield break;
                }
                Color color = text.color;
                color.a = Mathf.Lerp(fromAlpha, toAlpha, timer / seconds);
                text.color = color;
                yield return null;
            }
            if (text != null)
            {
                Color color = text.color;
                // Sets toAlpha exactly, because the loop's last step stops short of a ratio of 1.
                color.a = toAlpha;
                text.color = color;
            }
        }

        /// <summary>
        /// UI相机：这里没有单独的UI画布相机，UI与场景共用主相机
        /// </summary>
        public static Camera GetUICamera()
        {
            // Returns null when no camera is tagged MainCamera.
            return Camera.main;
        }
    }
}
