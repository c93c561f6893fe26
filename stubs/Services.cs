// Plain stand-in for the Unity engine: time, screen, input fed by the host, log, resources and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the real window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        internal static bool quit;

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
            // Each file becomes a new, empty T named after it, whatever the file holds; Unity
            // loads the assets' content and returns only those of type T.
            return files.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, LeftAlt,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    public enum TouchPhase
    {
        Began, Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static string typed = "";

        public static Vector3 mousePosition { get; internal set; }

        // Called by the host before each frame with what is held during it.
        internal static void Feed(IEnumerable<KeyCode> keys, Touch[] frameTouches, string text)
        {
            previous = held;
            held = new HashSet<KeyCode>(keys);
            touches = frameTouches;
            typed = text;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && previous.Contains(key);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => held.Any(k => !previous.Contains(k));
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// Only a Jump button exists here, bound to Space, and any other name gives false; Unity
        /// reads buttons from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                // Axes jump straight to -1, 0 or 1 with no smoothing, unlike Unity's GetAxis,
                // which eases toward them; any name but Horizontal reads the vertical keys.
                return Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow);
            }
            return Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
        }

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.buildList[active].name, buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadLater(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.buildList.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build list");
                return;
            }
            LoadScene(index);
        }
    }
}
