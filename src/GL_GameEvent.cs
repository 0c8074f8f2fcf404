using System.Collections.Generic;

public delegate void EventCallBack(EventParam param);

/// <summary>
/// 游戏事件: handlers per event id
/// </summary>
public class GL_GameEvent : Mono_Singleton<GL_GameEvent>
{
    private Dictionary<EEventID, EventCallBack> _eventDic = new Dictionary<EEventID, EventCallBack>();

    public void RegisterEvent(EEventID id, EventCallBack callBack)
    {
        EventCallBack cur;
        _eventDic.TryGetValue(id, out cur);
        _eventDic[id] = cur + callBack;
    }

    public void UnregisterEvent(EEventID id, EventCallBack callBack)
    {
        EventCallBack cur;
        if (_eventDic.TryGetValue(id, out cur))
        {
            _eventDic[id] = cur - callBack;
        }
    }

    /// <summary>
    /// Sends the event to the handlers registered when it is sent (at once, isImmediately or not).
    /// </summary>
    public void SendEvent(EEventID id, EventParam param = null, bool isImmediately = false)
    {
        EventCallBack cur;
        if (_eventDic.TryGetValue(id, out cur) && cur != null)
        {
            cur(param);
        }
    }
}
