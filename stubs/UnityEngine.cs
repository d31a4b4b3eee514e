// Stand-in for the Unity engine's core API (namespace UnityEngine): only the types and members that
// the game's scripts call, doing the engine's work for them. It is not Unity. The frame loop and the
// scene loading that drive these objects are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EngineHost;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
    }

    public class Component : Object
    {
        Transform ownTransform;
        /// <summary>
        /// Each component gets a Transform of its own here, tied to no GameObject, unlike Unity,
        /// where every component on one GameObject shares that object's transform.
        /// </summary>
        public Transform transform => this as Transform ?? (ownTransform ??= new Transform { name = name });
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
    }

    public sealed class GameObject : Object
    {
        Transform ownTransform;
        public GameObject(string name) { this.name = name; }
        /// <summary>
        /// activeSelf starts false in this stub, unlike Unity, where a newly created GameObject is
        /// active.
        /// </summary>
        public bool activeSelf { get; private set; }
        public Transform transform => ownTransform ??= new Transform { name = name };
        public void SetActive(bool value) { activeSelf = value; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        /// <summary>
        /// Adds axis times angle to each Euler angle and keeps the remainder of 360, which may be
        /// negative. Unity instead rotates by a quaternion about the axis and reports angles from 0
        /// to 360.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localEulerAngles = new Vector3((localEulerAngles.x + axis.x * angle) % 360f,
                (localEulerAngles.y + axis.y * angle) % 360f, (localEulerAngles.z + axis.z * angle) % 360f);
        }
    }

    public sealed class CanvasRenderer
    {
        float alpha = 1f;
        public void SetAlpha(float value) { alpha = value; }
        public float GetAlpha() => alpha;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false in this stub, unlike Unity, where it does once the clip has
        /// finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public struct Color
    {
        public float g;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return new Vector2(current.x + toTarget.x / distance * maxDistanceDelta, current.y + toTarget.y / distance * maxDistanceDelta);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3 : IEquatable<Vector3>
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Compares components exactly in this stub, unlike Unity, whose == also counts vectors
        /// that differ by a tiny amount as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);
        public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);
        public bool Equals(Vector3 other) => x == other.x && y == other.y && z == other.z;
        public override bool Equals(object other) => other is Vector3 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal bool stopped;

        internal Coroutine(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            this.owner = owner;
            this.methodName = methodName;
            this.routine = routine;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
        public static float Floor(float f) => MathF.Floor(f);
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Min(float a, float b) => MathF.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to max, max excluded (min when max is not above it).</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>Every line logged since start, for the host to read.</summary>
        public static readonly List<string> history = new List<string>();

        public static void Log(object message) => Write(message?.ToString());
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);

        static void Write(string line)
        {
            history.Add(line);
            Console.WriteLine(line);
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string identifier => "com.example.spaceminer";
        public static string version => "1.0";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = 60;
        public static bool quitRequested { get; private set; }

        /// <summary>The folder that the environment variable PERSISTENT_DATA_PATH names, else a folder in the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "space-miner");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Host side: the key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>Host side: the fingers on the screen from now on.</summary>
        public static void SetTouches(params Touch[] current) => touches = current;

        internal static void EndFrame() => keysDown.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Social
    {
        sealed class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated => false;
            public string userName => "";
        }

        sealed class LocalPlatform : SocialPlatforms.ISocialPlatform
        {
            public SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
        }

        public static SocialPlatforms.ISocialPlatform Active { get; set; } = new LocalPlatform();
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

// Namespaces that the scripts import without using anything from them.
namespace UnityEngine.SocialPlatforms.GameCenter { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Networking { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Analytics { internal static class NamespacePlaceholder { } }

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene ignores its build index in this stub, unlike Unity, which loads the scene with
    /// that index.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Loads the scene again at the end of this frame, as the game's only scene.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.ReloadScene();
    }
}
