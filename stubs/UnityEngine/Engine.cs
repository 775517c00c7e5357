// Stand-in for the Unity engine's settings, input, time, logging and scene loading (not rebuilt).
// PlayerPrefs live in memory; Input.Press and SceneManager.buildSettings are the host's entry points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        internal static HashSet<KeyCode> now = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => now.Contains(key);

        /// <summary>Host entry point: the key is down during the next frame.</summary>
        public static void Press(KeyCode key) => next.Add(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount, antiAliasing;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        /// <summary>Every root object, those kept by DontDestroyOnLoad among them.</summary>
        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.Where(g => g.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>Host entry point: build index to the method that builds that scene's objects.</summary>
        public static readonly Dictionary<int, Action> buildSettings = new Dictionary<int, Action>();
        internal static int active, pending = -1;

        /// <summary>The scene is loaded at the end of the frame, or at once by the next PlayerLoop.Run.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
