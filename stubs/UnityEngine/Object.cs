// Stand-in for the Unity engine (UnityEngine API used by AI Designer); plain, no renderer. Objects, GameObjects, components, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object exists) => !Dead(exists);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Scene.destroyQueue.Add((obj, Time.now + t)); }
        /// <summary>
        /// The body is empty here, unlike Unity, which moves the object into a scene that is kept
        /// when other scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g))
                .Where(o => type.IsInstanceOfType(o)).ToArray();
            var typed = (Object[])Array.CreateInstance(type, found.Length);
            found.CopyTo(typed, 0);
            return typed;
        }

        public static Object Instantiate(Object original) => Scene.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Scene.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Scene.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Scene.Clone(original, position, rotation);
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        string goName;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            goName = name;
            if (withTransform) Attach(new Transform());
            Scene.objects.Add(this);
        }

        public override string name { get => goName; set => goName = value; }
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Scene.RefreshTree(this);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) { Scene.behaviours.Add(mb); Scene.pendingStart.Add(mb); }
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.type) == null) AddComponent(rc.type);
            var c = Attach((Component)SerializedDefaults(Activator.CreateInstance(type, true), 0));
            if (c is MonoBehaviour mb) Scene.Refresh(mb);
            return c;
        }

        // As the editor's serializer leaves them: serialized strings "", arrays and lists empty, [Serializable] classes made.
        static object SerializedDefaults(object o, int depth)
        {
            if (depth > 7) return o;
            for (Type t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    Type ft = f.FieldType; object v = f.GetValue(o);
                    if (ft == typeof(string)) { if (v == null) f.SetValue(o, ""); }
                    else if (ft.IsArray) { if (v == null) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0)); }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(o, Activator.CreateInstance(ft)); }
                    else if (ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && !ft.IsEnum && !ft.IsPrimitive
                        && (ft.IsValueType || ft.GetConstructor(Type.EmptyTypes) != null))
                        f.SetValue(o, SerializedDefaults(v ?? Activator.CreateInstance(ft), depth + 1));
                }
            return o;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        internal IEnumerable<GameObject> Tree(bool activeOnly) =>
            new[] { this }.Concat(transform.children.Where(c => !activeOnly || c.gameObject.activeSelf).SelectMany(c => c.gameObject.Tree(activeOnly)));
        internal T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Scene.Send(new[] { this }, methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => Scene.Send(Tree(true).ToArray(), methodName, parameter, options);

        public static GameObject Find(string name) => Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag just gives an empty array here, whereas Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour mb && go != null) Scene.Refresh(mb); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started, dying;

        public bool useGUILayout { get; set; } = true;

        public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Pending(this, methodName, Time.now + time, -1f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.invokes.Add(new Scene.Pending(this, methodName, Time.now + time, repeatRate));
        public void CancelInvoke() => Scene.invokes.RemoveAll(p => p.target == this);
        public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(p => p.target == this && p.method == methodName);
    }

    internal static class Scene
    {
        internal sealed class Pending
        {
            internal readonly MonoBehaviour target; internal readonly string method; internal double due; internal readonly float rate;
            internal Pending(MonoBehaviour t, string m, double d, float r) { target = t; method = m; due = d; rate = r; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), (MethodInfo, MethodInfo[])> methodCache = new Dictionary<(Type, string), (MethodInfo, MethodInfo[])>();

        internal static void Clear()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); invokes.Clear(); destroyQueue.Clear();
        }

        static (MethodInfo none, MethodInfo[] ones) Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return methodCache[(type, name)] = (list.FirstOrDefault(m => m.GetParameters().Length == 0), list.Where(m => m.GetParameters().Length == 1).ToArray());
        }

        // Calls the named method (1 param fitting the argument, else 0 params); returns whether one was found.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var (none, ones) = Methods(mb.GetType(), name);
            MethodInfo m = hasArg ? ones.FirstOrDefault(x => Fits(x.GetParameters()[0].ParameterType, arg)) : null;
            try
            {
                if (m != null) m.Invoke(mb, new[] { arg });
                else if (none != null) none.Invoke(mb, null);
                else return false;
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        static bool Fits(Type p, object arg) => arg == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(arg);

        internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var g in targets)
                if (g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                        if (!mb.destroyed) received |= Call(mb, name, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {name} has no receiver!");
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken && !mb.dying && mb.go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
            bool should = !mb.dying && mb.enabled && mb.go.activeInHierarchy && mb.awoken;
            if (should == mb.live) return;
            mb.live = should;
            Call(mb, should ? "OnEnable" : "OnDisable");
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (var x in g.Tree(false).ToArray())
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
        }

        /// <summary>
        /// Destroying a Transform component is silently ignored here, unlike Unity, which logs an
        /// error and keeps the Transform.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                var tree = g.Tree(false).ToArray();
                foreach (var x in tree) foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray()) Kill(mb);
                g.transform.SetParent(null);
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                    objects.Remove(x);
                    behaviours.RemoveAll(b => b.go == x);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) { Kill(mb); behaviours.Remove(mb); }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void Kill(MonoBehaviour mb)
        {
            if (mb.dying) return;
            mb.dying = true;
            Refresh(mb);
            if (mb.awoken) Call(mb, "OnDestroy");
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                // Objects that are neither GameObject nor Component get a shallow MemberwiseClone,
                // so their reference fields point at the same objects as the original's. Unity
                // copies their serialized data instead.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            root.transform.position = position ?? src.transform.position;
            root.transform.rotation = rotation ?? src.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (var x in root.Tree(false).ToArray())
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray()) Refresh(mb);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            g.SetActive(src.activeSelf);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
                cg.transform.localPosition = child.localPosition;
                cg.transform.localRotation = child.localRotation;
            }
            return g;
        }

        /// <summary>
        /// Copies every instance field, private and non-serialized ones included, unlike Unity's
        /// Instantiate. Unity copies only serialized fields and leaves the rest at the values the
        /// new instance starts with.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// Only arrays and List&lt;&gt; values get new containers. Any other reference, such as an
        /// instance of a [Serializable] class, stays shared between original and clone, whereas
        /// Unity's Instantiate gives the clone its own copy.
        /// </summary>
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
