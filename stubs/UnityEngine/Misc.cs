// Stand-in for the Unity engine (UnityEngine API used by AI Designer); plain, no renderer. Attributes, animation, audio, camera, GUI, assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only the attribute type is stored here; attribute arguments such as menu names, ranges,
    /// headers and tooltips are ignored, and nothing reads them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute { internal readonly Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { }
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }

    public class ScriptableObject : Object { }
    /// <summary>
    /// Always true in this stub, unlike Unity, where it is false in edit mode.
    /// </summary>
    public static class Application { public static bool isPlaying => true; }
    /// <summary>
    /// Always null in this stub, whatever the path, unlike Unity, which loads an asset from a
    /// Resources folder.
    /// </summary>
    public static class Resources { public static Object Load(string path) => null; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public string crossFadeState { get; private set; }
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInteger(string name, int value) => values[name] = value;
        /// <summary>
        /// A trigger stays true here until it is overwritten, unlike Unity, where a transition that
        /// uses it resets it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
        /// <summary>
        /// Only the state name is recorded, with no blend over time as in Unity.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => crossFadeState = stateName;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) && v is int i ? i : 0;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var go = new GameObject("One shot audio");   // Unity removes it when the clip ends; clips have no length here
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.spatialBlend = 1f;
            source.Play();
        }
    }

    public class Renderer : Component { public bool enabled { get; set; } = true; }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public static Camera main => Scene.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(Screen.width * 0.5f + p.x * f / z, Screen.height * 0.5f + p.y * f / z, p.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes in this stub, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum EventType { Layout = 8, Repaint = 7, ScrollWheel = 6 }
    public class Event
    {
        public static Event current { get; set; } = new Event();
        public EventType type { get; set; } = EventType.Layout;
    }

    public class GUIContent
    {
        internal readonly string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        /// <summary>
        /// Estimates the size from the text length alone (8 + 7 per character, height 20), unlike
        /// Unity, which measures with the style's font.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(8f + 7f * (content?.text?.Length ?? 0), 20f);
        public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) { }
    }

    public class GUISkin : ScriptableObject
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string styleName) => styles.TryGetValue(styleName, out var s) ? s : styles[styleName] = new GUIStyle();
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static GUISkin skin { get; set; } = new GUISkin();
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, ARGB32 = 5 }
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { } }
    /// <summary>
    /// Gives true for any non-empty data and decodes nothing, unlike Unity, which returns false for
    /// bytes that are not a valid image.
    /// </summary>
    public static class ImageConversion { public static bool LoadImage(Texture2D tex, byte[] data) => data != null && data.Length > 0; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Profiling { public static class Profiler { } }
