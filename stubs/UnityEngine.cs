// Stand-in for the Unity engine: only what the scripts call, plus Engine, which runs the frames
// that Unity would. No rendering, physics, audio or input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Casts to GameObject, so any other Object, such as a single component, throws here, while
        /// Unity's Destroy would remove just that component.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string name, tag;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        public void SendMessage(string methodName, object value) => Engine.Call(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, unlike Unity's Coroutine, and any yielded value other than
        /// WaitForSeconds, null or a nested routine included, counts as a zero-second wait, where
        /// Unity waits a frame for null or until the nested routine ends.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 forward => new Vector3(MathF.Sin(rotation.yaw), 0, MathF.Cos(rotation.yaw));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>A turn about the vertical axis only; yaw 0 faces +z.</summary>
    public struct Quaternion
    {
        internal float yaw;

        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { yaw = MathF.Atan2(forward.x, forward.z) };

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float turn = MathF.IEEERemainder(b.yaw - a.yaw, 2 * MathF.PI);
            return new Quaternion { yaw = a.yaw + turn * Math.Clamp(t, 0f, 1f) };
        }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the process, while Unity's PlayerPrefs are
        /// written to disk and kept between runs.
        /// </summary>
        static readonly Dictionary<string, object> saved = new();

        public static int GetInt(string key) => saved.TryGetValue(key, out var v) ? (int)v : 0;
        public static float GetFloat(string key) => saved.TryGetValue(key, out var v) ? (float)v : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new();

        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out var v) && v;
    }

    public class Animation : Component
    {
        string playing;

        /// <summary>
        /// Accepts any name with no clip behind it and never stops, so IsPlaying stays true until
        /// the next Play, while Unity's Play returns false for a missing clip and a non-looping
        /// clip stops when it ends.
        /// </summary>
        public void Play(string name) => playing = name;
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioSource : Component { }
    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The engine's frame: Start, Update, coroutines and due Destroys.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();
        internal static readonly List<(GameObject obj, float when)> destroys = new();
        static readonly List<(IEnumerator routine, float when)> waiting = new();

        public static void Frame(float deltaTime = 1 / 60f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var obj in scene.Where(g => g.activeSelf).ToArray())
            {
                foreach (var script in obj.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!script.started)
                    {
                        script.started = true;
                        if (Invoke(script, "Start") is IEnumerator routine) Resume(routine);
                    }
                    Invoke(script, "Update");
                }
            }
            // A small allowance, so that float sums of frame times do not cost a wait one more frame.
            float due = Time.time + 1e-4f;
            foreach (var w in waiting.Where(w => w.when <= due).ToArray())
            {
                waiting.Remove(w);
                Resume(w.routine);
            }
            foreach (var d in destroys.Where(d => d.when <= due).ToArray())
            {
                destroys.Remove(d);
                scene.Remove(d.obj);
            }
        }

        public static void Reset()
        {
            scene.Clear();
            destroys.Clear();
            waiting.Clear();
            Time.time = 0;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Call(GameObject obj, string methodName, object value)
        {
            foreach (var script in obj.components.OfType<MonoBehaviour>().ToArray()) Invoke(script, methodName, value);
        }

        static object Invoke(MonoBehaviour script, string methodName, params object[] args)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(script, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
