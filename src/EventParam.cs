/*
 * Event argument wrappers: a parameterless base and generic subclasses carrying one or two typed
 * values, handed around as the base type.
 */
using UnityEngine;

public class EventParam
{
    public EventParam()
    {
    }
}

public class EventParam<T> : EventParam
{
    public T _param;

    public EventParam(T param)
    {
        _param = param;
    }
}

public class EventParam<T1, T2> : EventParam
{
    public T1 _param;
    public T2 _param2;

    public EventParam(T1 param, T2 param2)
    {
        _param = param;
        _param2 = param2;
    }
}
