// Stands in for the Unity engine: the types and members that the scripts call, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // The engine's order: about Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new Quaternion(x * s, y * s, z * s, MathF.Cos(half));
        }

        public Vector3 eulerAngles => new Vector3(
            MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * 180 / MathF.PI,
            MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * 180 / MathF.PI,
            MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * 180 / MathF.PI);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})";
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public static implicit operator bool(Transform t) => t != null;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// This stub only sets the flag, whereas Unity also runs OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        /// <summary>
        /// The Transform is not in this list, so GetComponents&lt;Component&gt; leaves it out,
        /// unlike Unity, which includes it.
        /// </summary>
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// When no script has the method, nothing happens in this stub, whereas Unity logs an error
        /// for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>()) b.Call(methodName, value == null ? null : new[] { value });
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// This is a plain field in the stub, so changing it runs no OnEnable or OnDisable, as
        /// Unity's property does.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
        readonly List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }
        public void StopAllCoroutines() => routines.Clear();

        internal void RunCoroutines()
        {
            foreach (var c in routines.ToArray())
                if (routines.Contains(c) && Time.time >= c.resumeAt) Step(c);
        }

        // Runs the routine to its next yield; an exception ends only this routine.
        void Step(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.resumeAt = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            routines.Remove(c);
        }

        // Calls a callback by name, as the engine does; an exception ends only that call.
        internal void Call(string name, object[] args = null)
        {
            try { GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) => print(e.GetType().Name + ": " + e.Message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        internal int scene;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Set by Play and never cleared, unlike Unity, where it turns false when the clip ends or
        /// Stop is called.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are held only in memory for the run, unlike Unity, which writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => saved.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Returns the set value at once with no smoothing, and 0 for an unknown axis, whereas
        /// Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool isPlaying = true;
        public static void LoadLevel(int index) => SceneManager.pending = index;
        public static AsyncOperation LoadLevelAsync(int index) => SceneManager.loading = new AsyncOperation { scene = index };
        public static void Quit() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }
}
