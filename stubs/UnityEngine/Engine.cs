// Stand-in for the Unity engine: the player loop and scene loading. The host registers a builder for
// each scene (Unity's scene files are not written here) and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float StepSeconds = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// One frame: Start on new active scripts, then the host's events (clicks), a physics step,
        /// Update and OnGUI on active scripts, and at the end a scene load that was asked for.
        public static void RunFrame(Action events = null)
        {
            var scripts = Scripts();
            foreach (var script in scripts)
            {
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            events?.Invoke();
            foreach (var body in objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<Rigidbody>()).ToList())
            {
                body.transform.position += body.velocity * StepSeconds;
            }
            CallStarted(scripts, "Update");
            GUI.BeginFrame();
            CallStarted(scripts, "OnGUI");
            GUI.EndFrame();
            Input.EndFrame();
            SceneManagement.SceneManager.LoadAskedScene();
        }

        internal static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void CallStarted(List<MonoBehaviour> scripts, string method)
        {
            foreach (var script in scripts)
            {
                if (script.started && script.gameObject.activeInHierarchy) Call(script, method);
            }
        }

        // Script methods are private and found by name.
        internal static void Call(MonoBehaviour script, string method)
        {
            script.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string askedScene;

        /// The host's builder places the scene's objects and sets their serialized references.
        public static void AddSceneBuilder(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            askedScene = sceneName;
        }

        internal static void LoadAskedScene()
        {
            if (askedScene == null) return;
            var build = builders[askedScene];
            askedScene = null;
            Engine.objects.Clear();
            build();
            foreach (var script in Engine.Scripts())
            {
                Engine.Call(script, "Awake");
            }
        }
    }
}
