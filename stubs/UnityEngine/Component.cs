// Stands in for the Unity engine: UnityEngine.Component and UnityEngine.Behaviour.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _started;

        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        internal override string GetName() => _gameObject.name;
        internal override void SetName(string value) { _gameObject.name = value; }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            // Only the flag changes; Unity also sends OnEnable or OnDisable on an active object.
            set => _enabled = value;
        }
    }
}
