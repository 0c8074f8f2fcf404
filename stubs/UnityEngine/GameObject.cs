// Stands in for the Unity engine: UnityEngine.GameObject (components, active state, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _inScene;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            SetName(name);
            Transform t = new Transform();
            t._gameObject = this;
            _components.Add(t);
            if (inScene) Engine.AddToScene(this);
        }

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t._parent)
                    if (!t._gameObject._activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = AttachComponent(componentType);
            if (_inScene && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        // Adds a component without Awake (prefab loading, Instantiate). RectTransform replaces the Transform.
        internal Component AttachComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType == typeof(RectTransform))
            {
                if (transform is RectTransform rt) return rt;
                RectTransform r = new RectTransform();
                r.ReplaceTransform(transform);
                return r;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(transform, list, true, false);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(transform, list, false, includeInactive);
            return list.ToArray();
        }

        static bool Collect<T>(Transform t, List<T> list, bool firstOnly, bool includeInactive)
        {
            if (!includeInactive && !t._gameObject.activeInHierarchy) return false;
            foreach (Component c in t._gameObject._components)
            {
                if (c is T found)
                {
                    list.Add(found);
                    if (firstOnly) return true;
                }
            }
            foreach (Transform child in t._children)
                if (Collect(child, list, firstOnly, includeInactive)) return true;
            return false;
        }
    }
}
