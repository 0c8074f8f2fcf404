/*
 * Analytics events are only written to the Unity log, as the event type followed by a string label
 * or an integer value.
 */
using UnityEngine;

/// <summary>
/// 统计打点: 事件写入日志
/// </summary>
public class GL_Analytics_Logic : Singleton<GL_Analytics_Logic>
{
    public void SendLogEvent(EAnalyticsType type, string label)
    {
        Debug.Log("analytics: " + type + " " + label);
    }

    public void SendLogEvent(EAnalyticsType type, int value)
    {
        Debug.Log("analytics: " + type + " " + value);
    }
}
