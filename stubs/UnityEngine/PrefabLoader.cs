// Stands in for the Unity engine: reading a prefab asset (the JSON format of src/Resources/**/*.prefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        // Builds the asset tree (not in the scene), hands the root to cache before field values are set
        // (so references back to this asset resolve), then sets the fields.
        internal static GameObject Load(string file, string path, Action<GameObject> cache)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
            GameObject root = Node(doc.RootElement, null, path, pending);
            cache(root);
            foreach (KeyValuePair<Component, JsonElement> p in pending)
            {
                foreach (JsonProperty prop in p.Value.EnumerateObject())
                {
                    if (prop.Name == "type") continue;
                    if (!SetMember(p.Key, p.Key.GetType(), prop.Name, prop.Value, root))
                        Debug.LogError($"prefab {path}: {p.Key.GetType().Name} has no field or property '{prop.Name}'");
                }
            }
            return root;
        }

        static GameObject Node(JsonElement e, Transform parent, string path, List<KeyValuePair<Component, JsonElement>> pending)
        {
            GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", false);
            if (e.TryGetProperty("layer", out JsonElement layer))
                go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("active", out JsonElement active)) go._activeSelf = active.GetBoolean();
            if (e.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        Debug.LogError($"prefab {path}: no component class '{typeName}'");
                        continue;
                    }
                    pending.Add(new KeyValuePair<Component, JsonElement>(go.AttachComponent(type), c));
                }
            }
            Transform t = go.transform;
            if (parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
            }
            if (e.TryGetProperty("position", out JsonElement pos)) t.localPosition = (Vector3)Convert(pos, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out JsonElement rot)) t.localEulerAngles = (Vector3)Convert(rot, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out JsonElement scale)) t.localScale = (Vector3)Convert(scale, typeof(Vector3), null);
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Node(child, t, path, pending);
            return go;
        }

        // A component class by simple name, in every loaded assembly.
        static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out Type found)) return found;
            // Like Unity, know every script assembly: load what the loaded assemblies reference.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    try { Assembly.Load(r); } catch (Exception) { }
            // Unity binds a script by its asset GUID; here the simple class name decides, and of
            // two non-abstract components with that name the last one found wins.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) found = t;
            }
            if (found != null) _types[name] = found;
            return found;
        }

        // A field (any access, down the type hierarchy) or else a settable public property.
        static bool SetMember(object target, Type type, string name, JsonElement value, GameObject root)
        {
            // Unity's serializer fills only serialized fields and never properties; here a field
            // of any access, or failing that a writable public property, is set by its name.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return true;
                }
            }
            PropertyInfo p = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (p == null || !p.CanWrite) return false;
            p.SetValue(target, Convert(value, p.PropertyType, root));
            return true;
        }

        static object Convert(JsonElement e, Type type, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(e.GetDouble(), type);
            if (type == typeof(Vector2)) { float[] v = Floats(e); return new Vector2(v[0], v[1]); }
            if (type == typeof(Vector3)) { float[] v = Floats(e); return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0); }
            if (type == typeof(Color)) { float[] v = Floats(e); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1); }
            if (type == typeof(AnimationCurve))
            {
                List<Keyframe> keys = new List<Keyframe>();
                foreach (JsonElement k in e.EnumerateArray()) { float[] v = Floats(k); keys.Add(new Keyframe(v[0], v[1])); }
                return new AnimationCurve(keys.ToArray());
            }
            if (type == typeof(Gradient))
            {
                Gradient g = new Gradient();
                List<float> times = new List<float>();
                List<Color> colors = new List<Color>();
                foreach (JsonElement k in e.EnumerateArray()) { float[] v = Floats(k); times.Add(v[0]); colors.Add(new Color(v[1], v[2], v[3], v[4])); }
                g._times = times.ToArray();
                g._colors = colors.ToArray();
                return g;
            }
            if (typeof(Object).IsAssignableFrom(type)) return Reference(e.GetString(), type, root);
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) array.SetValue(Convert(item, element, root), i++);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], root));
                return list;
            }
            object obj = Cloner.New(type);
            foreach (JsonProperty prop in e.EnumerateObject())
                if (!SetMember(obj, type, prop.Name, prop.Value, root))
                    Debug.LogError($"prefab: {type.Name} has no field or property '{prop.Name}'");
            return obj;
        }

        static float[] Floats(JsonElement e)
        {
            List<float> list = new List<float>();
            foreach (JsonElement item in e.EnumerateArray()) list.Add(item.GetSingle());
            return list.ToArray();
        }

        // "@Res/Path": another Resources asset; else a node path in this file ("." = root, "a/b" below the root).
        static Object Reference(string s, Type type, GameObject root)
        {
            string path = s.StartsWith("@Res/") ? s.Substring(5) : s.StartsWith("@") ? s.Substring(1) : s;
            if (type == typeof(Sprite)) return Resources.LoadSprite(path);
            GameObject go;
            if (s.StartsWith("@"))
            {
                go = Resources.LoadPrefab(path);
            }
            else
            {
                Transform t = s == "." ? root.transform : root.transform.Find(s);
                go = t?._gameObject;
            }
            if (go == null)
            {
                Debug.LogError($"prefab reference '{s}' not found");
                return null;
            }
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            return go.GetComponent(type);
        }
    }
}
