// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call, doing
// their work for real so the scripts run outside Unity. The player loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The argument is cast to GameObject, so passing a component throws InvalidCastException
        /// here. Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed;

        public void SetActive(bool value)
        {
            // Turning an object off calls no OnDisable here, unlike Unity. Only turning it on
            // calls OnEnable, and Awake runs only the first time.
            if (active == value)
                return;
            active = value;
            if (value)
                foreach (var c in components.ToArray())
                    c.Enable();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponents<Component>().All(c => !r.type.IsInstanceOfType(c)))
                    AddComponent(r.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                component.Enable();
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        /// <summary>Calls the named method, public or private, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                received |= Engine.Call(c, methodName, value);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// This matches the whole name only. Unity also accepts a path such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            Engine.Call(this, "OnEnable");
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Calls the named method after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        /// <summary>Runs the coroutine to its first yield; the player loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    /// <summary>Kept in PlayerPrefs.json in the working folder, so values persist across launches.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        const string file = "PlayerPrefs.json";
        static Store store;

        static Store Data => store ??= File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();

        static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            // Every SetInt and SetString writes the file at once, whereas Unity writes PlayerPrefs
            // on Save or on quit.
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>Fetches http with HttpClient and file:// by reading the file; a coroutine that yields it resumes once it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> fetch;

        public WWW(string url)
        {
            try
            {
                fetch = url.StartsWith("file://") ? Task.FromResult(File.ReadAllText(new Uri(url).LocalPath)) : client.GetStringAsync(url);
            }
            catch (Exception e)
            {
                fetch = Task.FromException<string>(e);
            }
        }

        public bool isDone => fetch.IsCompleted;
        public string text => fetch.IsCompletedSuccessfully ? fetch.Result : "";
        public string error => !isDone || fetch.IsCompletedSuccessfully ? null : fetch.Exception?.InnerException.Message ?? "The request timed out";
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Play prints the clip's name: the stand-in for sound.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Debug.Log("[sound] " + clip?.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
