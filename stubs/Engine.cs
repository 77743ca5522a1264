// Stand-in for the Unity engine's player loop: the scenes in build order, the lifecycle calls, Invoke,
// coroutines, Destroy and scene loads. The host (example/ or the tests) registers the scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static float time;
        internal static Scene activeScene;
        internal static string sceneToLoad;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Adds a scene to the build, at the next build index, with the code that creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets the scenes and every object, as a new launch of the player.</summary>
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            toDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
        }

        /// <summary>Removes every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var o in objects.ToArray())
                if (!o.kept)
                    Remove(o);
            activeScene = new Scene { name = name, buildIndex = index };
            scenes[index].build();
        }

        /// <summary>One frame: Start, Update, due invokes and coroutines, then destroys and a scene load.</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var live = objects.ToArray();
            foreach (var o in live)
                foreach (var c in o.GetComponents<Component>())
                    if (o.activeInHierarchy && c.awoken && !c.started)
                    {
                        c.started = true;
                        Call(c, "Start");
                    }
            foreach (var o in live)
                foreach (var c in o.GetComponents<Component>())
                    if (o.activeInHierarchy && c.started)
                        Call(c, "Update");
            foreach (var invoke in invokes.ToArray())
                if (invoke.due <= time)
                {
                    invokes.Remove(invoke);
                    if (!invoke.owner.gameObject.destroyed)
                        Call(invoke.owner, invoke.method);
                }
            foreach (var routine in routines.ToArray())
                if (routine.frame < Time.frameCount && !(routine.steps.Current is WWW www && !www.isDone))
                    Step(routine);
            while (toDestroy.Count > 0 || sceneToLoad != null)
            {
                foreach (var o in toDestroy.ToArray())
                    Remove(o);
                toDestroy.Clear();
                string name = sceneToLoad;
                sceneToLoad = null;
                if (name != null)
                    LoadScene(name);
            }
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == o);
        }

        internal static void Destroy(GameObject o) => toDestroy.Add(o);

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.frame = Time.frameCount;
            try
            {
                if (routine.steps.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
            routines.Remove(routine);
        }

        /// <summary>Calls the named method, public or private, if the component has it; a thrown exception is logged, as Unity does.</summary>
        internal static bool Call(Component target, string method, object value = null)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                value == null ? Type.EmptyTypes : new[] { value.GetType() });
            if (found == null)
                return false;
            try
            {
                found.Invoke(target, value == null ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }
    }
}
