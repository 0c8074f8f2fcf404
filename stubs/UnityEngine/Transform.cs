// Stands in for the Unity engine: UnityEngine.Transform (hierarchy with world/local position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => _localRotation.eulerAngles;
            set => _localRotation = Quaternion.Euler(value);
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        /// <summary>Scale in world space (parent scales multiplied; rotation ignored).</summary>
        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public int childCount => _children.Count;

        /// <summary>
        /// An index outside the children makes the list throw ArgumentOutOfRangeException here,
        /// unlike Unity, which throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => _children[index];

        /// <summary>A direct child by name ("a/b" walks down).</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t._children)
                    if (c.name == part) { found = c; break; }
                if (found is null) return null;
                t = found;
            }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ActiveChanged(_gameObject);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        public void Rotate(Vector3 eulers) { _localRotation = _localRotation * Quaternion.Euler(eulers); }

        public void Rotate(Vector3 axis, float angle) { _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis); }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return _parent == null ? v : _parent.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }

        // Local values of another transform (Instantiate).
        internal virtual void CopyFrom(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
        }

        // This transform takes the place of old on old's GameObject (a RectTransform added to a node).
        internal void ReplaceTransform(Transform old)
        {
            CopyFrom(old);
            _gameObject = old._gameObject;
            _gameObject._components[0] = this;
            _parent = old._parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(old)] = this;
            _children = old._children;
            foreach (Transform c in _children) c._parent = this;
            old._destroyed = true;
        }
    }
}
