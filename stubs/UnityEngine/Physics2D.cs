// Stands in for the Unity engine: 2D colliders, layers, OverlapCircle and trigger detection (positions and scale only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> _layers = new Dictionary<string, int> { { "Default", 0 } };

        public int value;

        /// <summary>Each name gets a stable number on first use ("Default" is 0).</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets the next free number here, so no call fails; Unity returns -1
            // for a layer name not defined in the project.
            if (!_layers.TryGetValue(layerName, out int layer))
                _layers[layerName] = layer = _layers.Count;
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            // Unknown names therefore add a bit to the mask here; Unity's GetMask leaves them out.
            foreach (string n in layerNames) mask |= 1 << NameToLayer(n);
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public sealed class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
        Vector2 _offset;

        public Vector2 offset
        {
            get => _offset;
            set => _offset = value;
        }

        internal Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(_offset, transform.lossyScale);

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t._parent)
                {
                    Rigidbody2D body = t._gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        Vector2 _size = new Vector2(1, 1);

        public Vector2 size
        {
            get => _size;
            set => _size = value;
        }

        internal Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(_size.x * s.x) / 2, Math.Abs(_size.y * s.y) / 2);
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        float _radius = 0.5f;

        public float radius
        {
            get => _radius;
            set => _radius = value;
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return _radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in ActiveColliders())
                if ((layerMask & (1 << c._gameObject.layer)) != 0 && Overlap(c, point, radius)) return c;
            return null;
        }

        static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine._scene)
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go._components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            }
            return list;
        }

        // OnTriggerEnter2D to both objects when two colliders start to overlap and one of them has a Rigidbody2D.
        internal static void StepTriggers()
        {
            List<Collider2D> colliders = ActiveColliders();
            List<Rigidbody2D> bodies = colliders.ConvertAll(c => c.Body);
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a._gameObject == b._gameObject || bodies[i] == bodies[j]) continue;
                    if (bodies[j] != null && j < i) continue;
                    if (!Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (!_touching.Contains((a, b)) && !_touching.Contains((b, a))) entered.Add((a, b));
                }
            }
            _touching = touching;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                // Only OnTriggerEnter2D is sent, and no collider has to be marked as a trigger;
                // Unity also sends OnTriggerStay2D and OnTriggerExit2D, and sends trigger messages
                // only when one of the two colliders is set as a trigger.
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        internal static void ResetTriggers() { _touching.Clear(); }

        static void SendTrigger(Collider2D to, Collider2D other)
        {
            if (to._destroyed) return;
            foreach (Component c in to._gameObject._components.ToArray())
                if (c is MonoBehaviour && !c._destroyed) Engine.Send(c, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Collider2D c, Vector2 point, float radius)
        {
            if (c is CircleCollider2D circle)
                return (circle.Center - point).magnitude <= circle.WorldRadius + radius;
            BoxCollider2D box = (BoxCollider2D)c;
            Vector2 center = box.Center, half = box.HalfSize;
            Vector2 closest = new Vector2(Mathf.Clamp(point.x, center.x - half.x, center.x + half.x), Mathf.Clamp(point.y, center.y - half.y, center.y + half.y));
            return (closest - point).magnitude <= radius;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (b is CircleCollider2D circle) return Overlap(a, circle.Center, circle.WorldRadius);
            if (a is CircleCollider2D) return Overlap(b, a);
            BoxCollider2D ba = (BoxCollider2D)a, bb = (BoxCollider2D)b;
            Vector2 ca = ba.Center, cb = bb.Center, ha = ba.HalfSize, hb = bb.HalfSize;
            // Boxes are compared axis-aligned, ignoring rotation, which Unity's box colliders take
            // into account.
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
        }
    }
}
