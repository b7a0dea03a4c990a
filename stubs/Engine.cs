// Stand-in for the Unity engine's static services: Time, Input, PlayerPrefs, Random, Debug,
// Application, Camera and the attribute and yield types the scripts use. Host sets the input and
// time; PlayerPrefs is kept in memory.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HideInInspector : System.Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time;
    }

    public enum KeyCode
    {
        A,
        D,
        E
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>
    /// Set by the host: the pointer in pixels, the keys held and the touches of this frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>
    /// A typed in-memory store: a missing key, or one saved under another type, reads as the
    /// default.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;

        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;

        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>
        /// Leaves out max.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        /// <summary>
        /// Includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * generator.Next(0x1000001) / 0x1000000;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);

        public static void LogError(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static string lastOpenedURL;

        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        /// <summary>
        /// Records and prints the address; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera on the active object tagged "MainCamera".
        /// </summary>
        public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// 100 pixels make one world unit around the camera's position; z is the depth.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x / 100, position.y / 100, position.z);
        }
    }
}
