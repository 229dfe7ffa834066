// Stand-in for Unity's built-in components (camera, renderers, audio, animation, particles, lights): they keep their values and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
        A = 97, D = 100, S = 115, W = 119,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public float depth;

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        public static Camera[] allCameras
        {
            get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray(); }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = ViewSpace(p);
            if (orthographic)
                return new Vector3((v.x / (orthographicSize * Aspect) + 1f) * 0.5f * Screen.width, (v.y / orthographicSize + 1f) * 0.5f * Screen.height, v.z);
            float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Mathf.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            return new Vector3((v.x * f / (Aspect * z) + 1f) * 0.5f * Screen.width, (v.y * f / z + 1f) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((p.x * 2f - 1f) * h * Aspect, (p.y * 2f - 1f) * h, p.z);
            return transform.position + transform.rotation * local;
        }


        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 far = ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, 1f));
            Vector3 origin = orthographic ? far - transform.forward : transform.position;
            return new Ray(origin, far - origin);
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        Vector3 ViewSpace(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material(Shader.Find("Diffuse"));
        public Material[] sharedMaterials = new Material[0];

        /// <summary>
        /// Unity's getter gives this renderer its own copy of the shared material; here it returns
        /// sharedMaterial itself, with no copy.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Unity returns copies, but this hands back the sharedMaterials array itself; setting it
        /// also makes its first element the sharedMaterial.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; if (value.Length > 0) sharedMaterial = value[0]; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time; }
    public class LineRenderer : Renderer { }

    public class Collider : Component { public bool enabled = true; public bool isTrigger; }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; public Vector3 center; }
    public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic; public float mass = 1f; }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public LightRenderMode renderMode;
        public Color color = Color.white;
        public float range = 10f;
    }

    public class Projector : Behaviour { public Material material; }

    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float panLevel = 1f;
        public bool bypassEffects;
        public bool ignoreListenerVolume;
        public float time;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        /// <summary>
        /// The delay, which Unity counts in samples, is ignored here, so playback starts at once.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    /// <summary>One clip's playback state; time advances as the Animation component updates.</summary>
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public bool enabled;
        public float weight = 1f;
        public WrapMode wrapMode;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public static implicit operator bool(AnimationState s) { return s != null; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }

        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { clip = c, name = name, wrapMode = c != null ? c.wrapMode : WrapMode.Default });
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }

        public bool Play()
        {
            if (clip == null) return false;
            AnimationState s = states.FirstOrDefault(x => x.clip == clip);
            return s != null && Play(s.name);
        }

        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState other in states) other.enabled = false;
            s.enabled = true;
            s.time = 0f;
            return true;
        }

        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        /// <summary>
        /// Sample does nothing here, while Unity applies the current states to the animated object.
        /// </summary>
        public void Sample() { }

        void Update()
        {
            foreach (AnimationState s in states)
                if (s.enabled)
                {
                    s.time += Time.deltaTime * s.speed;
                    if (s.wrapMode == WrapMode.Loop && s.length > 0) s.time = Mathf.Repeat(s.time, s.length);
                    else if (s.wrapMode != WrapMode.ClampForever && s.time > s.length) s.enabled = false;
                }
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        public bool loop;
        public void Play() { playing = true; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { Stop(); }
        public void Clear() { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minEmission, maxEmission;
        public Vector3 localVelocity;
        public bool enabled = true;
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedWidth;
    }

    public sealed class GUILayoutOption { internal readonly float value; internal GUILayoutOption(float v) { value = v; } }

    /// <summary>Immediate-mode GUI: nothing is drawn; the host may tap a button by its text.</summary>
    public static class GUI
    {
        /// <summary>The text of the button the host taps; the next Button drawn with it answers true once.</summary>
        public static string pressed;

        internal static bool Tapped(string text)
        {
            if (text != pressed) return false;
            pressed = null;
            return true;
        }

        public static bool Button(Rect position, string text) { return Tapped(text); }
        public static void Label(Rect position, string text) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(w); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(h); }
        /// <summary>
        /// The scroll position comes back unchanged because nothing here scrolls; Unity returns the
        /// position after user input.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options) { return scroll; }
        public static void EndScrollView() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Tapped(text); }
    }

    public static class GUIUtility
    {
        public static Vector2 ScreenToGUIPoint(Vector2 p) { return new Vector2(p.x, Screen.height - p.y); }
    }
}
