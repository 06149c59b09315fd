// Stand-in for the Unity engine loop and its small static services (Time, Debug, Resources, Screen, LayerMask):
// written for this project, not Unity's code. The example and the tests play the host through Host.Step and Host.Run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        public const float FixedStep = 0.02f;
        static List<GameObject> _objects = new List<GameObject>();
        static List<Invocation> _invokes = new List<Invocation>();
        static List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        class Invocation { public MonoBehaviour Behaviour; public string Method; public float Due; public float Rate; }

        internal static void Register(GameObject go) { _objects.Add(go); }
        internal static GameObject[] SceneObjects() { return _objects.Where(o => !o.isAsset && !o.destroyed).ToArray(); }

        /// <summary>Takes an object and its children out of the scene: an asset, such as a prefab, runs no lifecycle.</summary>
        public static GameObject ToAsset(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
            return go;
        }

        /// <summary>Empties the scene (each object destroyed as Destroy does), the input, the asset table and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) DestroyNow(go);
            _objects.Clear();
            _invokes.Clear();
            _destroys.Clear();
            Resources.Clear();
            CrossPlatformInputManager.Clear();
            UnityEngine.Advertisements.Advertisement.Reset();
            Time.Reset();
            Random.InitState(12345);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FixedStep);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: Start, FixedUpdate, animators and OnAnimatorMove, rigidbodies, Update, LateUpdate, invokes, destroys.</summary>
        public static void Step()
        {
            // Every frame is exactly one fixed step here: Start, FixedUpdate, the animators and
            // the rigidbodies each run once per frame. Unity instead runs its fixed loop zero or
            // more times per rendered frame, depending on the elapsed time.
            Time.deltaTime = FixedStep;
            Phase(null);
            Phase("FixedUpdate");
            // Animators step here, after FixedUpdate and before the rigidbodies and Update. Unity
            // puts them there only in its Animate Physics update mode; in its normal mode they
            // update after Update and before LateUpdate.
            foreach (Animator a in Live<Animator>())
            {
                if (!a.enabled) continue;
                a.Step(FixedStep);
                MonoBehaviour[] receivers = a.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled && Find(b.GetType(), "OnAnimatorMove") != null).ToArray();
                foreach (MonoBehaviour b in receivers) Call(b, "OnAnimatorMove");
                if (receivers.Length == 0 && a.applyRootMotion)
                {
                    a.transform.position += a.deltaPosition;
                    a.transform.rotation = a.deltaRotation * a.transform.rotation;
                }
            }
            foreach (Rigidbody body in Live<Rigidbody>()) body.Step(FixedStep);
            Phase("Update");
            Phase("LateUpdate");
            foreach (Invocation inv in _invokes.ToArray())
            {
                if (inv.Behaviour.destroyed) { _invokes.Remove(inv); continue; }
                if (Time.time < inv.Due - 1e-4f) continue;
                if (inv.Rate > 0) inv.Due += inv.Rate;
                else _invokes.Remove(inv);
                Call(inv.Behaviour, inv.Method);
            }
            foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
                if (Time.time >= d.Value - 1e-4f) { _destroys.Remove(d); DestroyNow(d.Key); }
            Time.NextFrame();
        }

        /// <summary>Calls the method on each enabled behaviour, Start first where it has not run yet.</summary>
        static void Phase(string method)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (!b.onEnabled || b.destroyed) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); }
                if (method != null && b.onEnabled && !b.destroyed) Call(b, method);
            }
        }
        internal static T[] Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) if (c is T found && !c.destroyed) list.Add(found);
            return list.ToArray();
        }

        static MethodInfo Find(Type type, string method)
        {
            string key = type.FullName + ":" + method;
            if (_methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            _methods[key] = found;
            return found;
        }
        internal static void Call(Component c, string method)
        {
            MethodInfo m = Find(c.GetType(), method);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.onEnabled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.onEnabled = true;
                Call(c, "OnEnable");
            }
        }
        internal static void Deactivate(Component c)
        {
            if (!c.onEnabled) return;
            c.onEnabled = false;
            Call(c, "OnDisable");
        }

        /// <summary>Runs a change of activation or parent, then wakes, enables or disables what it turned on or off.</summary>
        internal static void ChangeHierarchy(Transform top, Action change)
        {
            Transform[] nodes = top.gameObject.GetComponentsInChildren<Transform>(true);
            bool[] before = nodes.Select(n => n.gameObject.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < nodes.Length; i++)
            {
                GameObject go = nodes[i].gameObject;
                if (go.isAsset || before[i] == go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (go.activeInHierarchy) Activate(c);
                    else Deactivate(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate)
        {
            _invokes.Add(new Invocation { Behaviour = b, Method = method, Due = Time.time + delay, Rate = rate });
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform[] nodes = go.GetComponentsInChildren<Transform>(true);
                foreach (Transform n in nodes) foreach (Component c in n.gameObject.components.ToArray()) Deactivate(c);
                foreach (Transform n in nodes) foreach (Component c in n.gameObject.components.ToArray()) if (c.awoken) Call(c, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Transform n in nodes)
                {
                    n.gameObject.destroyed = true;
                    foreach (Component c in n.gameObject.components) c.destroyed = true;
                    _objects.Remove(n.gameObject);
                }
            }
            else if (obj is Component c)
            {
                Deactivate(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Copies an object: a GameObject or component with its whole hierarchy (serialized fields copied,
        /// references inside the copy pointed at their copies), or a plain asset such as a Mesh.
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = (Object)CloneShallow(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source.transform, map).gameObject;
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) _objects.Add(t.gameObject);
            if (parent != null) root.transform.SetParent(parent, false);
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToArray()) Activate(c);
            return map[original];
        }
        static object CloneShallow(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }
        static Transform CopyTree(Transform from, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(from.name, from is RectTransform, false);
            go.tag = from.gameObject.tag;
            go.layer = from.gameObject.layer;
            if (!from.gameObject.activeSelf) go.SetActive(false);
            map[from.gameObject] = go;
            map[from] = go.transform;
            go.transform.localPosition = from.localPosition;
            go.transform.localRotation = from.localRotation;
            foreach (Component c in from.gameObject.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                Transform copy = CopyTree(child, map);
                copy.SetParent(go.transform, false);
            }
            return go.transform;
        }
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = f.GetValue(from);
                    if (value is Object o) f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object mappedItem)) copy.SetValue(mappedItem, i);
                        f.SetValue(to, copy);
                    }
                    else if (value == null || f.FieldType.IsValueType || value is string) f.SetValue(to, value);
                }
        }
    }

    public static class Time
    {
        static long _frame;
        public static float time { get { return (float)(_frame * (double)Host.FixedStep); } }
        /// <summary>
        /// Step sets deltaTime to FixedStep at the start of every frame, so it never varies in this
        /// stub, unlike Unity, where it is the measured duration of the previous frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Host.FixedStep;
        public static float fixedDeltaTime { get { return Host.FixedStep; } }
        public static int frameCount { get { return (int)_frame; } }
        internal static void NextFrame() { _frame++; }
        internal static void Reset() { _frame = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>The host's asset table: the host registers placeholder assets under their paths.</summary>
    public static class Resources
    {
        static Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Host.ToAsset(go);
            _assets[path] = asset;
        }
        internal static void Clear() { _assets.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            if (!_assets.TryGetValue(path, out Object asset)) return null;
            if (asset is T found) return found;
            if (asset is GameObject go) return go.GetComponent<T>();
            return null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields in this stub. In Unity, Screen.width and Screen.height
        /// are read-only and report the size of the actual window or display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only these built-in names are known. A user-defined layer name, which Unity would look
        /// up in the project's tag and layer settings, matches nothing here and adds no bit to the
        /// mask.
        /// </summary>
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int i = Array.IndexOf(_names, n);
                if (i >= 0) mask |= 1 << i;
            }
            return mask;
        }
    }
}
