// Stands in for the Unity engine: UnityEngine.Events (runtime listeners and the calls set in the inspector).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>A call set in the inspector: a public method without arguments on the target's components.</summary>
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
        }

        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                Component[] targets = call.target is GameObject go ? go.GetComponents<Component>() : new[] { (Component)call.target };
                foreach (Component c in targets)
                {
                    // Only public methods without parameters are found, and only the first
                    // component that has one is called; Unity's persistent calls can also pass an
                    // argument set in the inspector.
                    MethodInfo m = c?.GetType().GetMethod(call.method, Type.EmptyTypes);
                    if (m == null) continue;
                    m.Invoke(c, null);
                    break;
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in _calls.ToArray()) call();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in _calls.ToArray()) call(arg0);
        }
    }
}
