// A stand-in for the Unity engine: screen, quality, application, input, time, resources and the 3D components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool fullScreen = true;

        public static Resolution[] resolutions
        {
            get
            {
                // Always the same three sizes, unlike Unity, which lists the modes the monitor
                // supports.
                return new Resolution[]
                {
                    new Resolution { width = 1280, height = 720 },
                    new Resolution { width = 1600, height = 900 },
                    new Resolution { width = 1920, height = 1080 }
                };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        internal static int level = 3;

        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class Application
    {
        public static bool runInBackground;

        public static void Quit() { Host.quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.log(message == null ? "Null" : message.ToString()); }
    }

    public enum KeyCode
    {
        None,
        Tab
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Host.key == key; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();

        // то, что хост зарегистрировал; картинки и материалы игры отсутствуют - пустая заглушка с именем пути
        public static T Load<T>(string path) where T : Object
        {
            if (path == null) { return null; }
            if (registered.ContainsKey(path)) { return registered[path] as T; }
            // A missing Sprite or Material gives a blank object named after the path here, unlike
            // Unity, which returns null; other missing types return null as in Unity.
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(Material))
            {
                T placeholder = (T)Activator.CreateInstance(typeof(T));
                placeholder.name = path;
                return placeholder;
            }
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // сцена сменится в конце текущего кадра
        public static void LoadScene(string sceneName) { Host.requestScene(sceneName); }
    }
}
