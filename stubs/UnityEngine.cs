// Stand-in for the Unity engine, plain and not Unity: objects, a frame loop, 2D triggers, scenes,
// PlayerPrefs in a file, and Social handing its calls to the active platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    // The engine's own part: the scene's objects, the clock and the frame loop.
    internal static class Engine
    {
        internal static List<GameObject> Objects = new();
        internal static double Now;
        static List<(double due, Object owner, Action act)> timers = new();
        static HashSet<MonoBehaviour> awoken = new(), started = new();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        /// <summary>
        /// Every frame advances exactly Step seconds of simulated time, 1/60 unless a frame rate is
        /// set, unlike Unity, whose deltaTime is measured real time.
        /// </summary>
        internal static float Step => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        // A new process: nothing in the scene, nothing due, no platform, statics at their default.
        internal static void Reset()
        {
            foreach (var o in Objects.ToList())
            {
                o.Kill();
            }
            timers.Clear();
            touching.Clear();
            Now = 0;
            Application.targetFrameRate = 0;
            Social.Active = null;
            foreach (var field in typeof(Engine).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
            {
                field.SetValue(null, null);
            }
        }

        internal static void Frame()
        {
            Time.deltaTime = Step;
            // Awake waits for the next frame here, unlike Unity, which calls it as soon as the
            // object is created or instantiated.
            Phase("Awake", awoken.Add);
            Phase("Start", b => awoken.Contains(b) && started.Add(b));
            Phase("Update", started.Contains);
            // FixedUpdate runs once per frame here, unlike Unity, which runs it on its own fixed
            // timestep apart from the frame rate.
            Phase("FixedUpdate", started.Contains);
            // Trigger messages here need only two overlapping boxes on different objects, unlike
            // Unity, which also needs a Rigidbody2D and a collider marked as trigger.
            Triggers();
            Phase("LateUpdate", started.Contains);
            Now += Step;
            foreach (var timer in timers.Where(t => t.due <= Now + 1e-6).OrderBy(t => t.due).ToList())
            {
                timers.Remove(timer);
                if (timer.owner != null)
                {
                    timer.act();
                }
            }
            Input.anyKeyDown = false;
        }

        static void Phase(string message, Func<MonoBehaviour, bool> pick)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b != null && b.gameObject.active && pick(b))
                {
                    Send(b, message);
                }
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b != null)
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
        }

        // Each object gets OnTriggerEnter2D when its box starts to overlap another, OnTriggerExit2D when it stops.
        static void Triggers()
        {
            var boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var now = boxes.SelectMany(a => boxes.Where(b => a.gameObject != b.gameObject && Overlap(a, b)).Select(b => (a, b))).ToHashSet();
            var entered = now.Except(touching).ToList();
            var left = touching.Except(now).ToList();
            touching = now;
            Message(entered, "OnTriggerEnter2D");
            Message(left, "OnTriggerExit2D");
        }

        static void Message(List<(BoxCollider2D, BoxCollider2D)> pairs, string message)
        {
            foreach (var (a, b) in pairs)
            {
                foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Send(behaviour, message, b);
                }
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
        }

        internal static void At(double due, Object owner, Action act) => timers.Add((due, owner, act));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A routine started during an update phase and yielding anything but
                // WaitForSeconds resumes at the end of that same frame, since its timer falls due
                // once Now advances, unlike Unity, where yielding null waits for the next frame.
                At(Now + ((routine.Current as WaitForSeconds)?.Seconds ?? 0), owner, () => Resume(owner, routine));
            }
        }
    }

    public class Object
    {
        internal bool Destroyed;

        static bool Dead(Object o) => (object)o == null || o.Destroyed;
        public static bool operator ==(Object a, Object b) => (object)a == b || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        internal virtual void Kill() => Destroyed = true;

        /// <summary>
        /// A zero delay kills the object at once, unlike Unity, which destroys it only after the
        /// current update loop.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.At(Engine.Now + t, obj, obj.Kill);
            }
            else if (obj != null)
            {
                obj.Kill();
            }
        }

        public static void DestroyObject(Object obj) => Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).Kept = true;

        /// <summary>
        /// The rotation argument is ignored and the copy keeps the original's angle, unlike Unity,
        /// which gives the copy the rotation passed in.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            return copy;
        }

        // The components of that type on active objects of the scene.
        public static T[] FindObjectsOfType<T>() => Engine.Objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal bool active = true, Kept;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        // A prefab: an object kept out of the scene.
        internal static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Engine.Objects.Remove(prefab);
            return prefab;
        }

        public Transform transform => (Transform)components[0];

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.active && o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.active && o.tag == tag).ToArray();

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.Local = transform.Local;
            copy.transform.Angle = transform.Angle;
            foreach (var component in components.Skip(1))
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in transform.Children.ToList())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        // Leaves the scene with its children.
        internal override void Kill()
        {
            Destroyed = true;
            components.ForEach(c => c.Destroyed = true);
            transform.Children.ToList().ForEach(c => c.gameObject.Kill());
            transform.parent?.Children.Remove(transform);
            Engine.Objects.Remove(this);
        }

        internal bool KeptOnLoad => Kept || transform.parent != null && transform.parent.gameObject.KeptOnLoad;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();

        // A component leaves its object.
        internal override void Kill()
        {
            Destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    // Position and z rotation relative to the parent; children follow their parent.
    public class Transform : Component
    {
        internal Vector3 Local;
        internal float Angle;
        internal List<Transform> Children = new();
        Transform up;

        float WorldAngle => Angle + (up?.WorldAngle ?? 0);

        public Transform parent
        {
            get => up;
            set
            {
                Vector3 world = position;
                up?.Children.Remove(this);
                up = value;
                up?.Children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => up == null ? Local : up.position + Turn(Local, up.WorldAngle);
            set => Local = up == null ? value : Turn(value - up.position, -up.WorldAngle);
        }

        public int childCount => Children.Count;

        public void Translate(Vector3 translation) => position += translation;

        /// <summary>
        /// Only the z angle is kept and the x and y turns are dropped, unlike Unity, which rotates
        /// about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => Angle += zAngle;

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.At(Engine.Now + time, this, () => Engine.Send(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            void Next(double due) => Engine.At(due, this, () =>
            {
                Engine.Send(this, methodName);
                Next(due + repeatRate);
            });
            Next(Engine.Now + time);
        }

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// No sound plays; the stub only prints the source's name, unlike Unity's audio playback.
        /// </summary>
        public void Play() => Console.WriteLine(gameObject.name + " plays");
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }

        // A critically damped spring towards target that takes about smoothTime to get there.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
            float decay = 1f / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target, temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            return target + (change + temp) * decay;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
        }
        public override string ToString() => $"({r:F2}, {g:F2}, {b:F2})";
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool anyKeyDown { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // Each SetInt is written to the file at once.
    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(Path)
            ? File.ReadLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static int GetInt(string key, int defaultValue) => Read().GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(Path, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The scenes by build index, laid out by the start.
        internal static Action[] Scenes;
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Drops every object not kept and lays out the scene; its objects wake in the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var o in Engine.Objects.Where(o => !o.KeptOnLoad).ToList())
            {
                o.Kill();
            }
            active = sceneBuildIndex;
            // The old objects go and the new scene is built at once, unlike Unity, which finishes
            // a LoadScene in the next frame.
            Scenes[sceneBuildIndex]();
        }
    }
}
