// Stands in for the Unity engine: Object.Instantiate (deep copy of a GameObject tree with its components and fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool withParent)
        {
            GameObject source = original as GameObject ?? (original as Component)?._gameObject;
            if (source == null) return original.CloneObject();

            // originals (GameObjects, components, [Serializable] objects) -> copies
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> copies = new List<GameObject>();
            GameObject root = CopyTree(source.transform, map, copies);
            root.name = source.name + "(Clone)";
            if (withParent) root.transform.SetParent(parent, false);
            else
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), typeof(Component), map);
            foreach (GameObject go in copies) Engine.AddToScene(go);
            Engine.AwakeTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(Transform source, Dictionary<object, object> map, List<GameObject> copies)
        {
            GameObject src = source._gameObject;
            GameObject copy = new GameObject(src.name, false);
            copies.Add(copy);
            copy.layer = src.layer;
            copy._activeSelf = src._activeSelf;
            Transform t = (Transform)copy.AttachComponent(source.GetType());
            t.CopyFrom(source);
            map[src] = copy;
            map[source] = t;
            for (int i = 1; i < src._components.Count; i++)
            {
                Component c = src._components[i];
                map[c] = copy.AttachComponent(c.GetType());
            }
            foreach (Transform child in source._children)
            {
                Transform ct = CopyTree(child, map, copies).transform;
                ct._parent = t;
                t._children.Add(ct);
            }
            return copy;
        }

        // Copies the fields declared from type up to (not including) stop.
        static void CopyFields(object source, object target, Type type, Type stop, Dictionary<object, object> map)
        {
            // Every declared field of any access is copied, whatever its attributes; Unity's
            // Instantiate copies only serialized fields, so in Unity private fields without
            // SerializeField, and fields marked NonSerialized, keep the clone's own values, while
            // here they take the original's.
            for (Type t = type; t != null && t != stop; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (TryCopy(f.GetValue(source), map, out object value)) f.SetValue(target, value);
        }

        // A new instance with its field initializers when it has a parameterless constructor.
        internal static object New(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // false: a value Unity would not serialize (dictionaries, delegates, events...); the copy keeps its own.
        static bool TryCopy(object value, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out object c)) result = c;
                return true;
            }
            if (map.TryGetValue(value, out object done))
            {
                result = done;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(TryCopy(array.GetValue(i), map, out object e) ? e : array.GetValue(i), i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(TryCopy(item, map, out object e) ? e : item);
                result = copy;
                return true;
            }
            if (value is UnityEventBase ev)
            {
                UnityEventBase copy = (UnityEventBase)New(type);
                TryCopy(ev.m_PersistentCalls, map, out object calls);
                copy.m_PersistentCalls = (List<UnityEventBase.PersistentCall>)calls;
                result = copy;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !(value is Delegate))
            {
                object copy = New(type);
                // Recording the copy lets two fields that share one Serializable object share one
                // copy; Unity serializes such an object inline for each field, so after its
                // Instantiate each field holds a separate copy.
                map[value] = copy;
                CopyFields(value, copy, type, typeof(object), map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
