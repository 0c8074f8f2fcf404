// Stands in for the Unity engine: UnityEngine.Object (a destroyed object compares equal to null, as in Unity).
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {

        string _name;
        internal bool _destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => _name;
        internal virtual void SetName(string value) { _name = value; }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, true);

        /// <summary>
        /// Destruction here is immediate, so the object equals null at once; Unity defers it to the
        /// end of the current frame, and until then the object still compares non-null.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static T FindObjectOfType<T>() where T : Object => Engine.FindObjectOfType<T>();

        internal Object CloneObject()
        {
            return (Object)MemberwiseClone();
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
    }
}
