// Plain stand-in for the Unity engine, which is not rebuilt here: the members that the scripts in
// src/ call, and the Host class, which plays the engine's part (makes objects, runs frames, gives
// input, delivers messages). No rendering, physics simulation or real audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity's Instantiate copies child objects and serialized fields deeply. This stub
            // copies each component shallowly with MemberwiseClone, so reference fields such as
            // arrays stay shared with the original.
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                clone.Attach(copy);
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Unity's Destroy also accepts components and assets. This stub casts to GameObject,
            // so passing a component throws InvalidCastException.
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        readonly bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Host.objects.Add(this);
            }
        }

        public bool active { get; private set; } = true;

        /// <summary>
        /// Unity's SetActive also sends OnEnable or OnDisable and affects child objects. Here it
        /// only flips the flag that RunFrame and FindGameObjectWithTag read.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            components.Add(component);
            if (inScene)
            {
                Host.Send(component, "Awake");
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, unlike Unity, which throws. There is no
            // list of defined tags here, so any string is accepted.
            return Host.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }

        /// <summary>
        /// Unity's SendMessage with this overload requires a receiver and logs an error when no
        /// component has the method. This stub then calls nothing and stays silent.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
            {
                Host.Send(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.Step(coroutine);
            return coroutine;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The engine's side: the scene's objects, the frame loop, input, messages and scene loads.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;
        internal static string activeScene;
        internal static string sceneToLoad;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Raised with the scene's name once a load has cleared the old objects.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Starts afresh with an empty scene of that name, as a new run of the app.</summary>
        public static void Reset(string sceneName)
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            activeScene = sceneName;
            sceneToLoad = null;
            QuitRequested = false;
            SceneLoaded = null;
            Time.clock = 0;
            Time.levelLoadedAt = 0;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            Touch();
            HoldMouse(false);
        }

        /// <summary>An object kept out of the scene, to be instantiated, as a prefab asset is.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>Sets a serialized field, private ones too, as a scene file does.</summary>
        public static void SetField(Object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>The touches held from now on; none lifts them all.</summary>
        public static void Touch(params Vector2[] positions)
        {
            Input.touchList = positions.Select(p => new UnityEngine.Touch { position = p }).ToArray();
        }

        public static void HoldMouse(bool held)
        {
            Input.mouseHeld = held;
        }

        /// <summary>A key pressed down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            var behaviours = objects.Where(o => o.active).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frameCount && coroutine.resumeAt <= Time.clock)
                {
                    Step(coroutine);
                }
            }
            frameCount++;
            Time.clock += Time.deltaTime;
            Input.keysDown.Clear();
            foreach (var gameObject in destroyed)
            {
                objects.Remove(gameObject);
                coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                objects.Clear();
                coroutines.Clear();
                activeScene = sceneToLoad;
                sceneToLoad = null;
                Time.levelLoadedAt = Time.clock;
                SceneLoaded?.Invoke(activeScene);
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            coroutine.frame = frameCount;
            coroutine.resumeAt = Time.clock + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0f);
            coroutines.Add(coroutine);
        }

        /// <summary>Calls a message method by name, private ones too; a script's exception is printed.</summary>
        internal static void Send(Component target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(target, info.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
