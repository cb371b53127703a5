// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour: components, the
// per-object active flag of this Unity generation (SetActiveRecursively for a whole branch),
// lifecycle messages, SendMessage by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, asset;
        bool _active = true;
        Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            Engine.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        // This Unity generation keeps one active flag per object; a branch is switched by SetActiveRecursively.
        public bool activeSelf { get { return _active; } internal set { _active = value; } }
        /// <summary>
        /// Only this object's own flag is read here. A child of an inactive parent therefore still
        /// counts as active in this stub, unlike Unity, where activeInHierarchy is false whenever
        /// any ancestor is inactive.
        /// </summary>
        public bool activeInHierarchy { get { return _active && !destroyed; } }
        public bool active
        {
            get { return activeInHierarchy; }
            set
            {
                if (_active == value) return;
                _active = value;
                if (value) Activate(); else Deactivate();
            }
        }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
        }

        internal void Activate()
        {
            if (asset) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.Wake();
        }
        void Deactivate()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.enabled && b.awoken) b.Call("OnDisable");
        }

        /// <summary>
        /// Compares the strings directly, so a tag that was never defined just gives false in this
        /// stub, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !asset && !Engine.Building && c is Behaviour b) b.Wake();
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : class { return transform.ChildComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return transform.ChildComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return transform.ChildComponents<T>(includeInactive); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Deliver(new[] { this }, "SendMessage", methodName, value, options);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Deliver(transform.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.activeInHierarchy), "BroadcastMessage", methodName, parameter, options);
        }

        // Calls the method on every script of the objects; a missing receiver is an error unless the options allow it.
        void Deliver(IEnumerable<GameObject> receivers, string how, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in receivers.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour m && !m.destroyed && m.Call(methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(how + " " + methodName + " has no receiver on " + name);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in Engine.Objects())
                {
                    if (go.transform.parent != null || go.name != parts[0]) continue;
                    Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) t = go.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public bool CompareTag(string t) { return _gameObject.CompareTag(t); }

        public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T[] GetComponents<T>() where T : class { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { _gameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }

        public Animation animation { get { return _gameObject.animation; } }
        public Renderer renderer { get { return _gameObject.renderer; } }
        public Collider collider { get { return _gameObject.collider; } }
        public Camera camera { get { return _gameObject.camera; } }
        public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
        public AudioSource audio { get { return _gameObject.audio; } }
        public ParticleSystem particleSystem { get { return _gameObject.particleSystem; } }
        public GUIText guiText { get { return _gameObject.guiText; } }

        // A copy for Instantiate: the same field values, then fresh engine state.
        internal virtual Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, including private and non-serialized ones, and
            // the copy shares any list, array or other object those fields point to. Unity's
            // Instantiate is different: it copies only serialized fields and gives the copy its
            // own serialized lists and arrays.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            owner.components.Add(c);
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Running { get { return _enabled && awoken && !destroyed && gameObject.activeInHierarchy; } }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (_enabled && !destroyed && gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal override Component CloneFor(GameObject owner)
        {
            Behaviour b = (Behaviour)base.CloneFor(owner);
            b.awoken = false;
            b.started = false;
            return b;
        }

        internal virtual bool Call(string method, object arg = null) { return false; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        internal List<Routine> routines = new List<Routine>();
        internal List<(string method, float at)> invokes = new List<(string, float)>();

        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (Methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            Methods[(type, name)] = m;
            return m;
        }

        internal override bool Call(string method, object arg = null)
        {
            MethodInfo m = Find(GetType(), method);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine(routine);
            return true;
        }

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneFor(owner);
            m.routines = new List<Routine>();
            m.invokes = new List<(string, float)>();
            return m;
        }

        /// <summary>
        /// A coroutine starts here even when the object is inactive, unlike Unity, which logs an
        /// error and does not start it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine(routine, this);
            routines.Add(r);
            r.Step();
            return r.handle;
        }

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
    }

    public sealed class Coroutine
    {
        internal Routine routine;
    }

    // One running coroutine and what it waits for.
    internal sealed class Routine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly MonoBehaviour owner;
        internal readonly Coroutine handle = new Coroutine();
        object waiting;
        float waitUntil;
        internal bool done;

        internal Routine(IEnumerator routine, MonoBehaviour owner)
        {
            stack.Push(routine);
            this.owner = owner;
            handle.routine = this;
        }

        bool Waiting()
        {
            if (waiting is WaitForSeconds) return Time.time < waitUntil;
            if (waiting is AsyncOperation op) return !op.isDone;
            if (waiting is Coroutine c) return !c.routine.done;
            return false;
        }

        internal void Step()
        {
            if (done || Waiting()) return;
            waiting = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = y;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                return;
            }
            done = true;
            owner.routines.Remove(this);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
