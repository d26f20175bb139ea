// Stand-in for the Unity engine's player loop and scene loading (and UnityEngine.SceneManagement), not Unity.
// Engine holds the few calls that the host (the example) makes: AddScene, Frame, PressKey, Objects, SceneName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Scheduled
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double due;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Scheduled> scheduled = new List<Scheduled>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool building;
        static double scaledTime;

        public static string SceneName { get; private set; }

        /// <summary>Every object of the loaded scene, in the order the scene created them.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>Registers the builder of a scene: it creates the objects and sets their fields.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>Runs one frame that took this many real seconds.</summary>
        public static void Frame(float seconds)
        {
            if (pendingScene != null)
                LoadPendingScene();
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();

            // Unlike Unity, this loop never sends Awake, FixedUpdate, OnDisable or OnDestroy.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
                if (started.Add(behaviour))
                    Send(behaviour, "Start");
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(started.Contains))
                Send(behaviour, "Update");
            foreach (Scheduled item in scheduled.ToArray())
            {
                // Only destruction drops an item here, so a coroutine keeps running after its
                // object is deactivated; Unity stops it.
                if (item.owner.gameObject.destroyed)
                    scheduled.Remove(item);
                else if (item.due <= scaledTime + 1e-5)
                    RunScheduled(item);
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(started.Contains))
                Send(behaviour, "LateUpdate");

            foreach (GameObject gameObject in objects.Where(o => o.destroyed))
                gameObject.transform.parent = null;
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Load(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static bool IsKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject gameObject in objects)
                gameObject.destroyed = true;
            objects.Clear();
            scheduled.Clear();
            started.Clear();
            SceneName = sceneName;
            building = true;
            try
            {
                scenes[sceneName]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray())
                Enable(root);
        }

        /// <summary>Sends OnEnable to the object's scripts and those of its active children.</summary>
        internal static void Enable(GameObject gameObject)
        {
            if (building)
                return;
            // No Awake precedes OnEnable here, whereas Unity calls Awake first.
            foreach (Component component in gameObject.components.ToArray())
                Send(component, "OnEnable");
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    Enable(child);
            }
        }

        static MonoBehaviour[] ActiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy && !o.destroyed)
                .SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Scheduled item = new Scheduled { owner = owner, routine = routine };
            scheduled.Add(item);
            Step(item);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            scheduled.Add(new Scheduled { owner = owner, method = method, due = scaledTime + delay });
        }

        static void RunScheduled(Scheduled item)
        {
            if (item.method == null)
            {
                Step(item);
                return;
            }
            scheduled.Remove(item);
            Send(item.owner, item.method);
        }

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds counts scaled time.</summary>
        static void Step(Scheduled item)
        {
            bool running;
            try
            {
                running = item.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                running = false;
            }
            if (!running)
            {
                scheduled.Remove(item);
                return;
            }
            WaitForSeconds wait = item.routine.Current as WaitForSeconds;
            item.due = scaledTime + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>Calls a script's message by name, private or public; an exception is printed.</summary>
        internal static void Send(Component component, string methodName, object argument = null)
        {
            if (!(component is MonoBehaviour))
                return;
            MethodInfo method = FindMethod(component.GetType(), methodName);
            if (method == null)
                return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, flags);
                methods[(type, name)] = method;
            }
            return method;
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}
