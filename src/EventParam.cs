using UnityEngine;

public class EventParam
{
    public EventParam()
    {
    }
}
