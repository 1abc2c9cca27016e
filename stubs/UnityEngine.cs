// Stand-in for the Unity engine, which is not on these machines: only the members that src/ calls,
// doing the work they stand for, plus the few marked "host:" that a host needs to build a scene and
// run frames. Unity's conventions: left-handed, y up, z forward; Euler angles turn z, then x, then y.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference counts as false here; Unity's operator also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null); }
    }

    public class UnityException : Exception { }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        // host: puts a new object into the loaded scene, as a scene file would.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        // host: as Unity's serializer does, public GUIStyle fields of a new component are never null.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            foreach (FieldInfo f in typeof(T).GetFields())
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
            components.Add(c);
            return c;
        }

        internal IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>(); }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // The stand-in has no hierarchy, so the children are the object itself.
        public T[] GetComponentsInChildren<T>() where T : Component { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Any tag that no object carries gives null in this stub, including an undefined tag,
        /// unlike Unity, which throws UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return scene.Find(g => g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(g => g.tag == tag).ToArray(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        // Turns forward to the target with no roll, y staying up.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), (float)Math.Atan2(d.x, d.z), 0) * Quaternion.Rad2Deg;
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
        public static Vector3 operator -(Vector3 a) { return a * -1; }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public record struct Bounds(Vector3 size);

    public struct Quaternion
    {
        internal const float Rad2Deg = (float)(180 / Math.PI);
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle / Rad2Deg / 2;
            float s = (float)Math.Sin(half) / axis.magnitude;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, new Vector3(0, 1, 0)) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, new Vector3(0, 0, 1));
        }

        // Eases a toward b the shorter way round, t clamped to [0, 1], and normalizes the result.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            t = Math.Clamp(t, 0, 1);
            Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        // Read back in [0, 360), for the z-x-y order Euler builds.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 e = new Vector3((float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)),
                    (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)),
                    (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))) * Rad2Deg;
                return new Vector3((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
            }
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public static class Time
    {
        // host: the length of one frame before timeScale, in seconds.
        public const float frameStep = 0.02f;
        public static float time { get; internal set; }
        /// <summary>
        /// This is always 0.02 s times timeScale in this stub, while Unity measures the real length
        /// of each frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 in this stub, while Unity reports the real
        /// window size.
        /// </summary>
        public const int width = 1280;
        public const int height = 720;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        // host: the key is down in the next frame only.
        public static void Press(KeyCode key) { pressed.Add(key); }

        internal static void EndFrame() { pressed.Clear(); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public Font font;
        public FontStyle fontStyle;
        public int fontSize;
    }

    public static class GUI
    {
        static Vector2? click;
        // host: what the last frame drew: label texts and texture names, in order.
        public static List<string> drawn = new List<string>();

        // host: clicks at a screen point, top left being (0, 0), in the next frame.
        public static void Click(float x, float y) { click = new Vector2(x, y); }

        internal static void EndFrame() { click = null; }

        /// <summary>
        /// Nothing is drawn and position and style are ignored; the stub only records the text,
        /// while Unity renders the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }

        public static void DrawTexture(Rect position, Texture image) { drawn.Add(image.name); }

        /// <summary>
        /// Text and style are ignored, and the button is true in any frame whose click point lies
        /// inside the rectangle, while Unity's button reports a press released over it.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return click.HasValue && position.Contains(click.Value); }
    }

    public static class Resources
    {
        // Reads name.png, name.wav or name.ttf from the Resources folder beside the built assembly.
        public static Object Load(string name)
        {
            // This stub only checks that a file exists and returns an empty object bearing the
            // name, while Unity loads the asset itself from the project's Resources folders.
            string path = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", name);
            if (File.Exists(path + ".png")) return new Texture2D { name = name };
            if (File.Exists(path + ".wav")) return new AudioClip { name = name };
            if (File.Exists(path + ".ttf")) return new Font { name = name };
            return null;
        }
    }

    // Stands in for the speaker: keeps its state and prints each sound it starts.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, isPlaying;

        public void Play() { isPlaying = true; Sound(clip, loop); }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip one) { Sound(one, false); }

        void Sound(AudioClip c, bool looping)
        {
            Console.WriteLine("[speaker] " + gameObject.name + " plays " + (c ? c.name : "nothing") + ", volume " + volume + (looping ? ", looping" : "") + (mute ? ", muted" : ""));
        }
    }

    public class Camera : Component
    {
        public static Camera main { get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; } }
    }

    public class Material
    {
        public Color color;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public Bounds bounds;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip;
    }

    public class WheelCollider : Component
    {
        public WheelFrictionCurve forwardFriction;
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = "";

        // Ends the loaded scene, whose objects get no more calls; a host also calls it before it builds one.
        public static void LoadLevel(string name)
        {
            GameObject.scene.Clear();
            loadedLevelName = name;
            Console.WriteLine("[engine] loads level " + name);
        }

        // host: the engine's frame loop. Each live component gets Start once before its first Update,
        // then Update, then OnGUI.
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Time.deltaTime = Time.frameStep * Time.timeScale;
                Time.time += Time.deltaTime;
                // OnGUI runs once a frame in this stub, while Unity can call it several times a
                // frame, once for each GUI event.
                foreach (string message in new[] { "Start", "Update", "OnGUI" })
                {
                    if (message == "OnGUI") GUI.drawn.Clear();
                    foreach (MonoBehaviour b in GameObject.scene.SelectMany(g => g.Behaviours()).ToList())
                    {
                        if (!GameObject.scene.Contains(b.gameObject) || (message == "Start" && b.started)) continue;
                        b.started = true;
                        MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                }
                Input.EndFrame();
                GUI.EndFrame();
            }
        }
    }
}
