// Stand-ins for Unity's built-in components and assets (UnityEngine): renderers and materials,
// colliders whose bounds Physics.Raycast tests, cameras, Animation with named clips that end
// after their length, audio as plain records (no sound device), particle systems, GUIText.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The box around center and size in world space.</summary>
        public Bounds bounds
        {
            get
            {
                // Rotation is ignored here, and sphere and capsule colliders get the same box from
                // center and size. Unity's bounds is the world axis-aligned box around the rotated
                // collider's real shape.
                Vector3 s = transform.lossyScale;
                Vector3 world = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z));
                return new Bounds(transform.TransformPoint(center), world);
            }
        }
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        public float far = 1000f, near = 0.3f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 1f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        // Orthographic cameras map orthographicSize to half the screen height; perspective ones project.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // The camera's rect is ignored here, so the view always fills the whole screen, unlike
            // Unity, which maps into the camera's pixel rect.
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float half = orthographic ? orthographicSize : Math.Max(l.z, 1e-4f) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float px = Screen.height / 2f / half;
            return new Vector3(Screen.width / 2f + l.x * px, Screen.height / 2f + l.y * px, l.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float dx = s.x - Screen.width / 2f, dy = s.y - Screen.height / 2f;
            if (orthographic)
            {
                float u = orthographicSize / (Screen.height / 2f);
                return new Ray(transform.position + transform.rotation * new Vector3(dx * u, dy * u, 0), transform.forward);
            }
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Screen.height / 2f);
            return new Ray(transform.position, transform.rotation * new Vector3(dx * t, dy * t, 1));
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    /// <summary>A function of the animated object that a clip calls at its time.</summary>
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length = 1f;
        public WrapMode wrapMode;
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent e) { events.Add(e); }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float time, speed = 1f, weight;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public float length { get { return clip.length; } }
        /// <summary>
        /// This does nothing in the stub. Unity limits the state's animation to that transform and
        /// its children.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
    }

    /// <summary>Named clips with a length; a playing clip ends after its length unless it loops. A
    /// queued clip starts when the others end, a looping one at the end of its cycle.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<string> queued = new Queue<string>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode });
            if (clip == null) clip = c;
        }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
            queued.Clear();
            // This stub always rewinds the clip. Unity's Play leaves a clip that is already
            // playing at its current time.
            s.enabled = true; s.time = 0f; s.weight = 1f;
            return true;
        }
        public void CrossFade(string name) { Play(name); }
        /// <summary>
        /// Both CrossFade overloads switch at once in this stub, while Unity blends over the fade
        /// length.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            if (mode == QueueMode.PlayNow || !isPlaying) Play(name);
            else queued.Enqueue(name);
            return this[name];
        }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode mode) { return PlayQueued(name, mode); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } queued.Clear(); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
        /// <summary>
        /// This is empty in the stub. Unity applies the current animation state to the object here.
        /// </summary>
        public void Sample() { }

        internal void Tick(float dt)
        {
            bool cycleEnded = false;
            foreach (AnimationState s in states.Where(x => x.enabled).ToArray())
            {
                float before = s.time;
                s.time += dt * s.speed;
                foreach (AnimationEvent e in s.clip.events)
                    if (s.speed >= 0 ? (e.time > before && e.time <= s.time) : (e.time < before && e.time >= s.time))
                        gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if ((w == WrapMode.Loop || w == WrapMode.PingPong) && s.length > 0 && s.time >= s.length)
                {
                    s.time %= s.length;
                    cycleEnded = true;
                }
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
                if ((s.speed >= 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0))
                {
                    s.enabled = false;
                    s.time = s.speed >= 0 ? s.length : 0f;
                }
            }
            if ((!isPlaying || cycleEnded) && queued.Count > 0) Play(queued.Dequeue());
        }

        internal override bool Call(string method, object arg = null)
        {
            if (method == "Start" && playAutomatically && clip != null) Play(clip.name);
            return false;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>No sound device: what plays is kept, and the host may print it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public static event Action<AudioSource, AudioClip, float> played;

        /// <summary>
        /// Unlike Unity, isPlaying never turns false by itself when the clip's length has passed.
        /// It only turns false through Stop or Pause.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (clip != null) played?.Invoke(this, clip, volume); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played?.Invoke(this, c, volume * volumeScale); }
    }

    /// <summary>A particle system as a plain record of what it emits.</summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSpeed = 1f;
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { particleCount = 0; }
        /// <summary>
        /// Emitted particles are only counted and never expire here, unlike Unity, where each one
        /// dies after its lifetime.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public class GUIText : Component
    {
        public string text = "";
    }
}
