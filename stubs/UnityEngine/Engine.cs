// Stands in for the Unity engine: its player loop and scene (the host calls Tick each frame, Click for a tap).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> _scene = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Transform> _detach = new List<Transform>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int _frame;

        /// <summary>One frame: time, Start, Update, coroutines, triggers.</summary>
        public static void Tick(float dt)
        {
            _frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            Input.BeginFrame();
            _scene.RemoveAll(go => go._destroyed);

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in _scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go._components.ToArray())
                    if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            foreach (MonoBehaviour mb in behaviours)
                if (!mb._started && Runs(mb)) RunStart(mb);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!Runs(mb)) continue;
                if (!mb._started) RunStart(mb);
                // Only Update is sent each frame; Unity also sends FixedUpdate and LateUpdate,
                // which this loop never calls.
                Send(mb, "Update");
            }

            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._finished) continue;
                if (co._owner == null || !co._owner.gameObject.activeInHierarchy) co._finished = true;
                else if (co._lastStepFrame != _frame && co.Ready) Step(co);
            }
            _coroutines.RemoveAll(co => co._finished);

            // Triggers are checked once per Tick, after Update and the coroutines; Unity sends
            // trigger messages from its physics step, which runs before Update.
            Physics2D.StepTriggers();

            Detach();
        }

        /// <summary>A pointer click on go: IPointerClickHandler components, then an interactable Button or Toggle.</summary>
        public static void Click(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
                if (c is IPointerClickHandler handler) Guard(() => handler.OnPointerClick(new PointerEventData()));
            Button button = go.GetComponent<Button>();
            if (button != null && button.interactable) Guard(() => button.onClick.Invoke());
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.interactable) Guard(() => toggle.isOn = !toggle.isOn);
        }

        /// <summary>Destroys every scene object and forgets them, the pending work, time, input and loaded assets.</summary>
        public static void Reset()
        {
            // OnDestroy handlers may make new objects (a singleton asked for again): destroy those too.
            for (int i = 0; i < 3; i++)
                foreach (GameObject go in _scene.ToArray())
                    if (!go._destroyed && go.transform._parent == null) Destroy(go);
            Detach();
            _scene.Clear();
            _coroutines.Clear();
            Physics2D.ResetTriggers();
            Resources.ClearCache();
            Input.SetMouse(false, Vector3.zero);
            Input.BeginFrame();
            Time.time = 0;
            Time.deltaTime = 0;
        }

        static bool Runs(MonoBehaviour mb) => !mb._destroyed && mb.enabled && mb._gameObject.activeInHierarchy;

        static void RunStart(MonoBehaviour mb)
        {
            mb._started = true;
            Send(mb, "Start");
        }

        internal static void AddToScene(GameObject go)
        {
            go._inScene = true;
            _scene.Add(go);
        }

        internal static void Awake(Component c)
        {
            if (c._awoken) return;
            c._awoken = true;
            // Only Awake is sent; Unity follows it with OnEnable, which this stub never sends.
            if (c is MonoBehaviour) Send(c, "Awake");
        }

        // After SetActive/SetParent: pending Awakes of what became active, stop coroutines of what became inactive.
        internal static void ActiveChanged(GameObject go)
        {
            if (!go._inScene) return;
            if (go.activeInHierarchy) AwakeTree(go);
            else
                foreach (Coroutine co in _coroutines)
                    if (co._owner != null && !co._owner.gameObject.activeInHierarchy) co._finished = true;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go._inScene || !go.activeInHierarchy) return;
            List<Component> pending = new List<Component>();
            CollectActive(go.transform, pending);
            foreach (Component c in pending)
                if (!c._destroyed) Awake(c);
        }

        static void CollectActive(Transform t, List<Component> list)
        {
            if (!t._gameObject._activeSelf) return;
            list.AddRange(t._gameObject._components);
            foreach (Transform child in t._children) CollectActive(child, list);
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in _scene)
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                if (go is T self) return self;
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go.transform, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g._components.ToArray())
                        if (c._awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                _detach.Add(go.transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g._components) c._destroyed = true;
                    g._destroyed = true;
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) return;
                if (comp._awoken && comp is MonoBehaviour) Send(comp, "OnDestroy");
                comp._gameObject._components.Remove(comp);
                comp._destroyed = true;
            }
            else obj._destroyed = true;
        }

        // Destroyed objects are null at once but leave their parent at the end of the frame, as in Unity
        // (code may destroy children while counting them).
        static void Detach()
        {
            foreach (Transform t in _detach)
            {
                t._parent?._children.Remove(t);
                t._parent = null;
            }
            _detach.Clear();
        }

        static void CollectTree(Transform t, List<GameObject> list)
        {
            list.Add(t._gameObject);
            foreach (Transform child in t._children) CollectTree(child, list);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            co.Step();
            return co;
        }

        // Steps a coroutine; when it ends, those waiting for it go on in the same frame.
        static void Step(Coroutine co)
        {
            co.Step();
            if (!co._finished) return;
            foreach (Coroutine waiting in _coroutines.ToArray())
                if (!waiting._finished && waiting._owner != null && waiting.WaitsFor(co)) Step(waiting);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in _coroutines)
                if (co._owner == owner && co._routine == routine) co._finished = true;
        }

        /// <summary>Calls a message method (most-derived declaration, any access); exceptions are logged as in Unity.</summary>
        internal static void Send(Component target, string message, object arg = null)
        {
            MethodInfo m = FindMessage(target.GetType(), message, arg == null ? Type.EmptyTypes : new[] { typeof(Collider2D) });
            if (m == null) return;
            object result = null;
            Guard(() => result = m.Invoke(target, arg == null ? null : new[] { arg }));
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
        }

        static MethodInfo FindMessage(Type type, string message, Type[] args)
        {
            if (_messages.TryGetValue((type, message), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(message, flags, null, args, null);
                if (found != null) break;
            }
            _messages[(type, message)] = found;
            return found;
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
            }
        }
    }
}
