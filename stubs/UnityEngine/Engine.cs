// The engine stand-in's runtime (what the Unity player does): the objects of the loaded scenes,
// the frame loop with its lifecycle messages, destroys at the end of the frame, scene loading
// through builders that the host registers, and the host's input, pause and quit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(int index, bool additive, AsyncOperation op)> loads = new List<(int, bool, AsyncOperation)>();
        static int building;
        static float fixedAccumulator;
        static readonly List<GameObject> pendingWake = new List<GameObject>();

        // Set while the host builds prefabs: such objects are assets, outside every scene.
        public static bool buildingAssets;
        public static string loadedLevelName = "";
        public static int loadedLevel = -1;

        internal static void Register(GameObject go)
        {
            go.asset = buildingAssets;
            if (buildingAssets) return;
            objects.Add(go);
            if (building > 0) pendingWake.Add(go);
        }

        internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToArray(); }

        /// <summary>Builds objects as a scene does: every object wakes after the build, so the
        /// inspector values set in it are there for Awake.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            List<GameObject> woken = pendingWake.ToList();
            pendingWake.Clear();
            foreach (GameObject go in woken)
                if (!go.destroyed && go.activeInHierarchy) go.Activate();
        }

        internal static bool Building { get { return building > 0; } }

        /// <summary>Registers a scene's builder; its index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("No scene named " + name);
            return i;
        }

        internal static AsyncOperation QueueLoad(int index, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            loads.Add((index, additive, op));
            return op;
        }

        /// <summary>Loads a scene at once: the first scene of a start, or a test's.</summary>
        public static void LoadNow(string name) { Load(SceneIndex(name), false); }

        static void Load(int index, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in Objects().Where(o => o.transform.parent == null && !o.keepOnLoad))
                    DestroyNow(go);
                loadedLevel = index;
                loadedLevelName = scenes[index].name;
            }
            Build(scenes[index].build);
        }

        /// <summary>Clears every object and all engine state (tests start from nothing).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.destroyed = true;
            objects.Clear(); destroys.Clear(); errors.Clear(); loads.Clear(); scenes.Clear(); pendingWake.Clear();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Triggers.Reset();
            fixedAccumulator = 0;
            PlayerPrefs.Reload();
            loadedLevel = -1; loadedLevelName = "";
        }

        static IEnumerable<Behaviour> Running()
        {
            return Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>().ToArray()).ToArray();
        }

        /// <summary>Exceptions that scripts threw; as in Unity, each is logged and the frame goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static void Safely(Action call)
        {
            try { call(); }
            catch (Exception e) { errors.Add(e); Debug.LogError(e); }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Running())
                if (b.Running) Safely(() => b.Call(message));
        }

        /// <summary>Runs one frame of dt seconds (real time).</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            foreach (Behaviour b in Running())
                if (b.Running && !b.started) { b.started = true; Safely(() => b.Call("Start")); }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Safely(Triggers.Step);
            }
            Each("Update");

            foreach (MonoBehaviour m in Running().OfType<MonoBehaviour>())
            {
                foreach (var inv in m.invokes.Where(i => i.at <= Time.time).ToArray())
                {
                    m.invokes.Remove(inv);
                    if (m.Running) Safely(() => m.Call(inv.method));
                }
                foreach (Routine r in m.routines.ToArray())
                    if (m.Running) Safely(r.Step);
            }
            foreach (Behaviour b in Running())
                if (b.Running && b is Animation a) a.Tick(Time.deltaTime);
            Each("LateUpdate");
            GUI.BeginFrame();
            Each("OnGUI");
            if (GUI.Repaint()) Each("OnGUI");
            GUI.EndFrame();
            EndOfFrame();
            Input.EndFrame();
        }

        // Scenes load first, so an object that a loaded scene's Awake destroys is gone before its Start.
        static void EndOfFrame()
        {
            foreach (var l in loads.ToArray())
            {
                if (l.op.frames++ < 1) continue;
                loads.Remove(l);
                Load(l.index, l.additive);
                l.op.isDone = true;
                l.op.progress = 1f;
            }
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void ScheduleDestroy(Object target, float delay) { destroys.Add((target, Time.time + delay)); }

        internal static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                go.transform.destroyed = true;
                objects.Remove(go);
                return;
            }
            Component comp = (Component)target;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp is Behaviour b && b.awoken)
            {
                if (b.enabled && comp.gameObject.activeInHierarchy) b.Call("OnDisable");
                b.Call("OnDestroy");
            }
            comp.gameObject.components.Remove(comp);
            comp.destroyed = true;
        }

        /// <summary>The host's pause and resume: OnApplicationPause to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (Behaviour b in Running()) if (b.Running) b.Call("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (Behaviour b in Running()) if (b.Running) b.Call("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Every scene object (the host reads the screen from it).</summary>
        public static GameObject[] SceneObjects() { return Objects().ToArray(); }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal int frames;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
