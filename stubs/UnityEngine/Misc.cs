// Stand-in for the Unity engine (not Unity's code): Time, PlayerPrefs, Debug, Resources, Input, Camera, Sprite, Light, renderers, attributes, AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here, while Unity's PlayerPrefs keep them on the device.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Console.WriteLine($"DrawLine {start} -> {end} {color}");
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out Object o) ? o : null;
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 can report a press here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public class Camera : Behaviour
    {
        public int pixelWidth { get; set; } = 1920;
        public int pixelHeight { get; set; } = 1080;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (Component c in g.components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // One world unit is 100 pixels around the camera here, ignoring projection and
            // rotation, while Unity uses the camera's real projection.
            return new Vector3(c.x + (p.x - pixelWidth / 2f) / 100, c.y + (p.y - pixelHeight / 2f) / 100, p.z + c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) * 100 + pixelWidth / 2f, (w.y - c.y) * 100 + pixelHeight / 2f, w.z - c.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
