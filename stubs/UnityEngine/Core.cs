// A plain stand-in for the Unity engine: objects, components, coroutines, input, time and the frame loop.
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

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Here SetActive only sets the flag: it sends no OnEnable or OnDisable, and since
        /// Engine.All checks only each object's own flag, children of an inactive parent keep
        /// running, unlike in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        internal bool Send(string message, params object[] args)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= behaviour.Call(message, args);
            return received;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// This stub includes inactive objects; Unity's default GetComponentsInChildren leaves them
        /// out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            transform.Descendants().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        internal IEnumerable<Transform> Descendants() => children.SelectMany(c => c.Descendants()).Prepend(this);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>
        /// This stub writes to standard output; Unity's print goes to the Unity log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message ?? "Null");

        internal bool Call(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !enabled || !gameObject.activeSelf)
                return false;
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate
    {
    }

    public static class Time
    {
        /// <summary>
        /// Here deltaTime is always 0.02, while in Unity it varies from frame to frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public const float fixedDeltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static HashSet<string> pressed = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(string name) => pressed.Contains(name);

        /// <summary>
        /// Any name works here, and GetAxisRaw gives 0 for an unknown axis; Unity throws
        /// ArgumentException for buttons or axes that aren't set up.
        /// </summary>
        public static bool GetButtonDown(string name) => pressed.Contains(name);

        public static float GetAxisRaw(string name) => axes.GetValueOrDefault(name);
    }

    // The host's part: it registers a builder for each scene, loads the first and runs frames.
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame, physicsStep;
            public float until;
        }

        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static RenderTexture screen = new RenderTexture();
        public static string scene;
        internal static string pendingScene;
        static List<Routine> routines = new List<Routine>();
        static int frame, physicsStep;

        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            scene = name;
            scenes[name]();
        }

        public static void Frame()
        {
            frame++;
            foreach (var behaviour in All<MonoBehaviour>())
            {
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            // This stub runs exactly one FixedUpdate per frame and never calls Awake; Unity may
            // run several fixed steps in a frame, or none.
            Send("FixedUpdate");
            Physics2D.Step();
            physicsStep++;
            Resume(true);
            Send("Update");
            Resume(false);
            Send("LateUpdate");
            foreach (var camera in All<Camera>().Where(c => c.enabled))
            {
                var image = new RenderTexture { color = camera.backgroundColor };
                if (!camera.gameObject.Send("OnRenderImage", image, screen))
                    screen.color = image.color;
            }
            Time.time += Time.deltaTime;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(string message)
        {
            foreach (var behaviour in All<MonoBehaviour>())
                behaviour.Call(message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            routine.frame = frame;
            routine.physicsStep = physicsStep;
            if (!routine.steps.MoveNext())
                routines.Remove(routine);
            else if (routine.steps.Current is WaitForSeconds wait)
                routine.until = Time.time + wait.seconds;
        }

        static void Resume(bool afterPhysics)
        {
            foreach (var routine in routines.ToList())
            {
                object current = routine.steps.Current;
                if (!routine.owner.gameObject.activeSelf)
                    routines.Remove(routine);
                else if (current is WaitForFixedUpdate
                    ? afterPhysics && routine.physicsStep < physicsStep
                    : !afterPhysics && routine.frame < frame && (!(current is WaitForSeconds) || Time.time >= routine.until))
                    Advance(routine);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.pendingScene = name;
    }
}
