// Stand-in for the Unity engine's scripting API (namespace UnityEngine), written from what src/ and the
// example call. It is not Unity: objects, components and the plain engine services only; the player loop
// and scene loading are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>Marks a game object (and its children) for removal at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A destroyed component leaves its object at once here, while Unity removes it after
            // the current frame's update loop.
            if (obj is GameObject gameObject)
                gameObject.MarkDestroyed();
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>Components on objects active in the hierarchy of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>An object that becomes active in the hierarchy sends OnEnable at once.</summary>
        public void SetActive(bool value)
        {
            // Deactivating sends nothing in this stub, whereas Unity sends OnDisable.
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
                Engine.Enable(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity runs Awake, and OnEnable on an active object, as soon as a script is added; this
        /// stub sends no message.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, private or public, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, methodName, value);
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its first yield at once; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        /// <summary>Calls the method of that name after the delay, counted in scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioSource : Component
    {
        public bool mute;
        public AudioClip lastPlayed;

        /// <summary>
        /// The clip is only recorded, not played.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Material : Object { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>The frame's real time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Int values by key, kept in a plain file in the working directory.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int split = line.LastIndexOf('=');
                            values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Each change is written to the file at once, whereas Unity writes on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// These stay zero until SetResolution is called, unlike Unity, which reports the real
        /// screen size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        /// <summary>True during the one frame after the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.IsKeyDown(key);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // The address is printed instead of being opened, as Unity would open it.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
