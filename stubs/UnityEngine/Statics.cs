// Stand-ins for Unity's static services (UnityEngine): Time, Input, Screen, Application, Debug,
// PlayerPrefs (a file under Application.persistentDataPath), Resources (files of src/Resources),
// Physics.Raycast over the colliders' bounds, Random, LayerMask and the settings classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// The times here move only by the dt the host passes in, so realtimeSinceStartup is not
        /// wall-clock time as it is in Unity.
        /// </summary>
        internal static void Advance(float dt)
        {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { deltaTime = 0; time = 0; realtimeSinceStartup = 0; timeScale = 1f; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static Touch[] _touches = new Touch[0];
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
        public static int touchCount { get { return _touches.Length; } }
        public static Touch GetTouch(int index) { return _touches[index]; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The host's touches for the next frame.</summary>
        public static void SetTouches(params Touch[] t) { _touches = t; }
        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
        /// <summary>
        /// Held keys are cleared at each frame end, so GetKey is true only in the frame PressKey
        /// was called, while in Unity it stays true for as long as the key is down.
        /// </summary>
        internal static void EndFrame() { held.Clear(); down.Clear(); _touches = new Touch[0]; }
        internal static void Reset() { EndFrame(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 960 by 640, whereas Unity reports the real window or device size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string _dataPath;
        public static int targetFrameRate = -1;
        /// <summary>
        /// These answers are fixed, so the game always sees Android, a local-network connection and
        /// play mode.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isPlaying { get { return true; } }

        /// <summary>The folder of the saved data: the GAME_DATA_PATH environment variable, or one the host sets.</summary>
        public static string persistentDataPath
        {
            get
            {
                return _dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
            }
            set { _dataPath = value; PlayerPrefs.Reload(); }
        }

        public static void LoadLevel(string name) { Engine.QueueLoad(Engine.SceneIndex(name), false); }
        public static void LoadLevel(int index) { Engine.QueueLoad(index, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.QueueLoad(Engine.SceneIndex(name), false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(Engine.SceneIndex(name), true); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v;
            return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }
        /// <summary>
        /// Each Set and Delete writes the file at once, whereas Unity writes only on Save or on
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public TextAsset() { }
        /// <summary>A text asset of the host's (the inspector's reference to a file).</summary>
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The file under Resources/ beside the program as a TextAsset; art that is not
        /// there (atlases, fonts) is a blank placeholder object.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path) : null;
            if (file != null) return new TextAsset(path, File.ReadAllText(file));
            // A path with no file gives a new blank GameObject here, while Unity's Resources.Load
            // returns null.
            Engine.buildingAssets = true;
            try { return new GameObject(path); }
            finally { Engine.buildingAssets = false; }
        }
        public static void UnloadUnusedAssets() { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, distance, layerMask); }

        /// <summary>The nearest enabled collider of an active object on the mask whose bounds the ray meets
        /// (as in Unity, not one that holds the ray's origin).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            float best = distance;
            bool found = false;
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    float d;
                    Bounds b = c.bounds;
                    if (!c.enabled || b.Contains(origin) || !b.IntersectRay(ray, out d) || d > best) continue;
                    best = d; found = true;
                    hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
                }
            }
            return found;
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Gems", "PowerUps", "CollidedEventLauncher", "Obstacles", "GUI", "Player" };
        public int value;
        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    /// <summary>OnTriggerEnter when a trigger that moves with a Rigidbody starts to overlap another collider.</summary>
    internal static class Triggers
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static bool Moving(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step()
        {
            Collider[] all = Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in all.Where(c => c.isTrigger && Moving(c)))
            {
                Bounds tb = t.bounds;
                foreach (Collider c in all)
                {
                    if (c == t || c.transform.root == t.transform.root || !Overlap(tb, c.bounds)) continue;
                    now.Add((t, c));
                    if (touching.Contains((t, c))) continue;
                    t.gameObject.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
                    c.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
                }
            }
            touching = now;
        }

        internal static void Reset() { touching.Clear(); }
    }

    public static class QualitySettings
    {
        public static int level { get; private set; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
        public static bool fog;
        public static float fogEndDistance = 300f;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    /// <summary>
    /// The type is dropped, so nothing adds the required component, whereas Unity adds it when a
    /// component carrying this attribute is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
