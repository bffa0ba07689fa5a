// Stand-in for the Unity engine's player loop, physics, scene loading and PlayerPrefs, written from
// the scripts' calls. Unity is a whole engine that no registry serves, so this is a plain
// replacement. Engine is not Unity API: it is what the host (example/) and the tests use to
// register the scene builders, load a scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed length of one frame, in unscaled seconds.</summary>
        public const float frameStep = 0.02f;
        public static float timeScale = 1;
        public static float deltaTime => frameStep * timeScale;
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void OpenURL(string url) => Debug.Log("open URL: " + url);
    }

    /// <summary>Kept in memory and saved to a file beside the build, so progress lasts between runs.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A box along the world axes round its object.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider o)
        {
            Vector3 d = transform.position - o.transform.position;
            return Math.Abs(d.x) < (size.x + o.size.x) / 2 && Math.Abs(d.y) < (size.y + o.size.y) / 2 && Math.Abs(d.z) < (size.z + o.size.z) / 2;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest non-trigger box the ray enters within maxDistance; a box round the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 dir = direction.normalized;
            foreach (BoxCollider box in Engine.Colliders().Where(c => !c.isTrigger))
            {
                Vector3 c = box.transform.position;
                float near = 0, far = maxDistance;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
                bool inside = o.Select((v, i) => Math.Abs(v) < h[i]).All(b => b);
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > h[i]) near = far + 1; continue; }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public bool done;
        }

        /// <summary>Every object of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>The host's builders, by scene number: each makes a scene's objects and wires them.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? pendingLevel;

        /// <summary>Replaces the scene now with what its builder makes.</summary>
        public static void Load(int level)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            pendingLevel = null;
            Application.loadedLevel = level;
            scenes[level]();
        }

        /// <summary>Runs frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.frameStep)); i++) Frame();
        }

        /// <summary>Runs an action as the engine would run a script's: an exception is logged and the frame goes on.</summary>
        public static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        /// <summary>Calls a message by name, private or public, on one behaviour.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                Type[] types = args.Select(a => a.GetType() == typeof(BoxCollider) ? typeof(Collider) : a.GetType()).ToArray();
                messages[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            }
            if (m != null) Safe(() => m.Invoke(b, args));
        }

        static IEnumerable<MonoBehaviour> Behaviours(bool live) => objects.ToList()
            .SelectMany(o => o.components.OfType<MonoBehaviour>())
            .Where(b => !live || (b.enabled && b.gameObject.activeInHierarchy));

        internal static IEnumerable<BoxCollider> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>());

        internal static void Step(Routine r)
        {
            Safe(() =>
            {
                if (!r.body.MoveNext()) r.done = true;
                else r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            });
            if (r.done) routines.Remove(r);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours(true).Where(b => !b.started))
                {
                    b.started = any = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours(true).Where(b => b.started)) Send(b, "Update");

            foreach (Routine r in routines.ToList())
            {
                if (r.done || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time >= r.wakeAt - 1e-4f) Step(r);
            }

            List<BoxCollider> boxes = Colliders().ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !touching.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            touching.Clear();
            touching.UnionWith(now);

            if (pendingLevel is int level) Load(level);
        }

        static void Tell(Collider to, string message, object arg)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }
    }
}
