// Stand-in for the Unity engine (not the real engine): value types (Vector2, Vector3,
// Quaternion, Color), Mathf, Random, Debug, Time, Screen, Application, Resources and the assets it
// loads (TextAsset, Sprite), JsonUtility, the yield instructions for coroutines, and the
// Animation, Animator and AudioSource components (which only record what they are asked to do).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 one
        {
            get { return new Vector2(1f, 1f); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        /// <summary>Moves current towards target by at most maxDistanceDelta, stopping at target.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x;
            float dy = target.y - current.y;
            float dz = target.z - current.z;
            float sqr = dx * dx + dy * dy + dz * dz;
            if (sqr == 0f || (maxDistanceDelta >= 0f && sqr <= maxDistanceDelta * maxDistanceDelta))
                return target;
            float step = maxDistanceDelta / (float)Math.Sqrt(sqr);
            return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
        }

        /// <summary>True when the two are closer than 1e-5 (as in Unity).</summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return dx * dx + dy * dy + dz * dz < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && x == v.x && y == v.y && z == v.z;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        internal static Vector3 Add(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        internal static Vector3 Subtract(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        // Component-wise a / b; a zero in b gives 0 for that component.
        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>Rotation by z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion qx = AxisAngle(1f, 0f, 0f, x);
            Quaternion qy = AxisAngle(0f, 1f, 0f, y);
            Quaternion qz = AxisAngle(0f, 0f, 1f, z);
            return Multiply(Multiply(qy, qx), qz);
        }

        static Quaternion AxisAngle(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0f)
                return identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Quaternion p = Multiply(Multiply(q, new Quaternion(v.x, v.y, v.z, 0f)), Inverse(q));
            return new Vector3(p.x, p.y, p.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, z, w);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
    }

    /// <summary>One System.Random shared by the whole game; InitState re-seeds it.</summary>
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        internal static void ResetState()
        {
            s_Random = new System.Random();
        }

        /// <summary>A whole number from min up to but not including max (min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return s_Random.Next(min, max);
        }

        /// <summary>A number between min and max.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }
    }

    /// <summary>Writes one line per message to standard error, unless EngineHost.LogToConsole is false.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        static void Write(string prefix, object message)
        {
            if (EngineHost.LogToConsole)
                Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    /// <summary>Game time, advanced by EngineHost.Frame.</summary>
    public static class Time
    {
        /// <summary>Seconds of game time since the host started (or since EngineHost.Reset).</summary>
        public static float time
        {
            get { return (float)EngineHost.s_Time; }
        }

        /// <summary>The length of the current (or last) frame in seconds.</summary>
        public static float deltaTime
        {
            get { return EngineHost.s_DeltaTime; }
        }
    }

    /// <summary>Screen size in pixels; the host sets it through EngineHost.ScreenWidth/ScreenHeight.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return EngineHost.ScreenWidth; }
        }

        public static int height
        {
            get { return EngineHost.ScreenHeight; }
        }
    }

    public static class Application
    {
        /// <summary>The save folder (see EngineHost.PersistentDataPath); created when read if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = EngineHost.PersistentDataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>Text loaded from a resource file.</summary>
    public class TextAsset : Object
    {
        readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        public string text
        {
            get { return m_Text; }
        }
    }

    /// <summary>An image loaded from a resource file; only its name (the file name without extension) is kept.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Loads files from the resource folder (EngineHost.ResourcesPath). A TextAsset comes from
    /// path + .txt, .csv, .json or .bytes (read as UTF-8, exactly as stored); a Sprite from path +
    /// .png or .jpg. A missing file gives null. Loading the same file twice gives the same object.
    /// </summary>
    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".csv", ".json", ".bytes" };
        static readonly string[] s_SpriteExtensions = { ".png", ".jpg" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            bool wantText = systemTypeInstance.IsAssignableFrom(typeof(TextAsset));
            bool wantSprite = systemTypeInstance.IsAssignableFrom(typeof(Sprite));
            if (path == null || (!wantText && !wantSprite))
                return null;
            string basePath = Path.Combine(EngineHost.ResourcesPath, path);
            if (wantText)
            {
                string file = FindFile(basePath, s_TextExtensions);
                if (file != null)
                    return Cached(file, () => new TextAsset(Encoding.UTF8.GetString(File.ReadAllBytes(file))));
            }
            if (wantSprite)
            {
                string file = FindFile(basePath, s_SpriteExtensions);
                if (file != null)
                    return Cached(file, () => new Sprite());
            }
            return null;
        }

        static string FindFile(string basePath, string[] extensions)
        {
            foreach (string ext in extensions)
                if (File.Exists(basePath + ext))
                    return basePath + ext;
            return null;
        }

        static Object Cached(string file, Func<Object> create)
        {
            string key = Path.GetFullPath(file);
            Object asset;
            if (!s_Cache.TryGetValue(key, out asset))
            {
                asset = create();
                asset.name = Path.GetFileNameWithoutExtension(file);
                s_Cache[key] = asset;
            }
            return asset;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }
    }

    /// <summary>
    /// JSON through System.Text.Json: public fields (not properties, not [NonSerialized] fields),
    /// enums as numbers, NaN/Infinity allowed, names case-sensitive. As in Unity, a null string,
    /// array or List&lt;T&gt; field is written as "" or [].
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = CreateOptions(false);
        static readonly JsonSerializerOptions s_PrettyOptions = CreateOptions(true);

        static JsonSerializerOptions CreateOptions(bool pretty)
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(KeepFieldsOnly);
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                WriteIndented = pretty,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = resolver,
            };
        }

        // Keeps public fields only, and writes a null string, array or List<T> as empty (as Unity does).
        static void KeepFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                JsonPropertyInfo property = info.Properties[i];
                if (!(property.AttributeProvider is FieldInfo field) || field.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    info.Properties.RemoveAt(i);
                    continue;
                }
                Func<object> empty = EmptyValue(property.PropertyType);
                Func<object, object> get = property.Get;
                if (empty != null && get != null)
                    property.Get = owner => get(owner) ?? empty();
            }
        }

        static Func<object> EmptyValue(Type type)
        {
            if (type == typeof(string))
                return () => "";
            if (type.IsArray && type.GetArrayRank() == 1)
                return () => Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return () => Activator.CreateInstance(type);
            return null;
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_PrettyOptions : s_Options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonSerializer.Deserialize(json, type, s_Options);
        }
    }

    /// <summary>Base of the things a coroutine can yield to wait.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Yield this to wait the given seconds of game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Something that finishes in the background; yield it to wait until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        volatile bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
            internal set { m_IsDone = value; }
        }
    }

    /// <summary>A running coroutine, as returned by StartCoroutine; yield it to wait until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<System.Collections.IEnumerator> m_Stack = new Stack<System.Collections.IEnumerator>();
        internal object m_Waiting;
        internal double m_ResumeAt;
        internal int m_StepFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }
    }

    /// <summary>An animation clip made by the host: a length and events.</summary>
    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length;

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }
    }

    /// <summary>Calls functionName (by SendMessage on the animated object) time seconds after the clip starts.</summary>
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>
    /// Records the clips it is asked to play (PlayedClips, LastPlayed). Playing a clip added with
    /// AddClip fires its events after their times; playing any clip cancels the events still
    /// pending from the clip played before.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();

        /// <summary>Host member: every clip name asked for, in order.</summary>
        public List<string> PlayedClips { get; } = new List<string>();

        /// <summary>Host member: the last clip name asked for, or null.</summary>
        public string LastPlayed { get; private set; }

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int index = m_ClipNames.IndexOf(newName);
            if (index >= 0)
            {
                m_Clips[index] = clip;
                return;
            }
            m_Clips.Add(clip);
            m_ClipNames.Add(newName);
        }

        public bool Play()
        {
            if (m_Clip == null)
                return false;
            string clipName = m_Clip.name;
            int index = m_Clips.IndexOf(m_Clip);
            if (index >= 0)
                clipName = m_ClipNames[index];
            return PlayClip(m_Clip, clipName);
        }

        public bool Play(string animation)
        {
            int index = m_ClipNames.IndexOf(animation);
            return PlayClip(index >= 0 ? m_Clips[index] : null, animation);
        }

        bool PlayClip(AnimationClip played, string clipName)
        {
            PlayedClips.Add(clipName);
            LastPlayed = clipName;
            EngineHost.CancelAnimationEvents(this);
            if (played == null)
                return false;
            foreach (AnimationEvent evt in played.m_Events)
                EngineHost.ScheduleAnimationEvent(this, evt.functionName, evt.time);
            return true;
        }
    }

    /// <summary>Records parameter values; SetTrigger calls are kept in Triggers.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_Integers = new Dictionary<string, int>();

        /// <summary>Host member: every trigger name set, in order.</summary>
        public List<string> Triggers { get; } = new List<string>();

        public void SetInteger(string name, int value)
        {
            m_Integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return m_Integers.TryGetValue(name, out value) ? value : 0;
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }
    }

    /// <summary>A sound: only its name.</summary>
    public sealed class AudioClip : Object
    {
    }

    /// <summary>Records whether it was told to play, and the one-shot clips; no sound.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool isPlaying { get; private set; }

        /// <summary>Host member: every clip given to PlayOneShot, in order.</summary>
        public List<AudioClip> PlayedOneShots { get; } = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayedOneShots.Add(clip);
        }
    }
}
