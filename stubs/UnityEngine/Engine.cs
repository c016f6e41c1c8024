// Plain stand-in for the Unity engine, which is not rebuilt here: values, input, time, settings,
// and components that only keep the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        /// <summary>
        /// Unity normalizes stored angles, so eulerAngles reads -90 back as 270. This stub returns
        /// the angles exactly as given.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static bool Approximately(float a, float b) => Math.Abs(a - b) <= 1e-6f * Math.Max(Math.Abs(a), Math.Abs(b));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        internal static double clock;
        internal static double levelLoadedAt;
        public static float timeScale = 1f;
        public static float time => (float)clock;
        public static float timeSinceLevelLoad => (float)(clock - levelLoadedAt);
        /// <summary>
        /// Unity's deltaTime is the measured time of the last frame. Here every frame lasts exactly
        /// 1/60 s times timeScale.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode
    {
        Escape,
        R
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld;

        public static int touchCount => touchList.Length;
        public static Touch[] touches => touchList.ToArray();
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string text ? text : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>A body of mass 1 whose velocity forces change; nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// Unity applies ForceMode.Force over the physics step and divides by mass. Here the
        /// frame's deltaTime is used instead.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt;

        public bool isPlaying { get; private set; }

        /// <summary>Seconds since Play last started the clip from its beginning.</summary>
        public float time => isPlaying ? Time.time - startedAt : 0f;

        public void Play()
        {
            isPlaying = true;
            startedAt = Time.time;
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene replaces the active one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
