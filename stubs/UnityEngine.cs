// Stand-in for the Unity engine: no scene, objects made when first asked for, what a player would see written to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public class Component
    {
        internal GameObject go;

        /// <summary>
        /// A component with no object gets a new one named after its type; in Unity every component
        /// already has a GameObject.
        /// </summary>
        public GameObject gameObject { get { return go ?? new GameObject(GetType().Name).Add(this).go; } }

        public T GetComponent<T>() where T : Component, new() { return gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method == null)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver");
                return;
            }
            method.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        /// <summary>
        /// Children are found by name, so any index gives an object; Unity throws for an index
        /// outside the child count.
        /// </summary>
        public Transform GetChild(int index) { return GameObject.Find(gameObject.name + "/" + index).transform; }
    }

    public class GameObject
    {
        static Dictionary<string, GameObject> found = new Dictionary<string, GameObject>();
        List<Component> components = new List<Component>();

        public string name;
        public bool activeSelf = true;
        public Transform transform { get { return GetComponent<Transform>(); } }

        public GameObject(string name) { this.name = name; }

        /// <summary>
        /// Unity's Find returns null when no active object matches; this stub makes and caches one,
        /// inactive if the name holds a slash.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (!found.ContainsKey(name))
            {
                found[name] = new GameObject(name) { activeSelf = !name.Contains("/") };
            }
            return found[name];
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                Console.WriteLine(name + (value ? " shown" : " hidden"));
            }
            activeSelf = value;
        }

        /// <summary>
        /// A missing component is added here, where Unity's GetComponent returns null.
        /// </summary>
        public T GetComponent<T>() where T : Component, new() { return components.OfType<T>().FirstOrDefault() ?? Add(new T()); }

        internal T Add<T>(T component) where T : Component
        {
            component.go = this;
            components.Add(component);
            return component;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Sound played");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool isPlaying = true;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Console.WriteLine("Level " + index + " loaded");
        }

        public static void Quit() { isPlaying = false; }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Physics
    {
        static Dictionary<string, bool> ignored = new Dictionary<string, bool>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { ignored[layer1 + "," + layer2] = ignore; }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.GetValueOrDefault(layer1 + "," + layer2); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                Console.WriteLine(gameObject.name + " text: " + value);
            }
        }
    }
}
