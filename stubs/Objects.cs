// Stand-in for the Unity engine's objects: GameObject, its components and Transform, written from
// the scripts' calls (Unity 5's API). Unity is a whole engine that no registry serves, so this is a
// plain replacement that does for the scripts what the engine does, and no more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Only a null test here; Unity's conversion also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>The object joins the scene that is loaded now.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no component gets OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Send(b, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls no OnEnable or OnDisable, as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; the rest runs from the frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            foreach (Engine.Routine r in Engine.routines.Where(r => r.owner == this)) r.done = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in Engine.routines.Where(r => r.owner == this && r.body.GetType().Name.Contains("<" + methodName + ">"))) r.done = true;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Parents' localScale is left out here, while Unity's world position also applies each
            // parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by name only; Unity's lookup also takes slash-separated paths to
        /// deeper children.
        /// </summary>
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void LookAt(Transform target) => LookAt(target.position);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
    }

    // Components the scripts only keep state on.
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class WheelCollider : Component { }
    public class NavMeshAgent : Behaviour { public float speed; }
    public class Light : Behaviour { public float intensity = 1, shadowStrength = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip oneShot) => Debug.Log("sound: " + oneShot?.name);
        public void Play() => Debug.Log("sound: " + clip?.name);
        public void Stop() => Debug.Log("sound stopped: " + clip?.name);
    }

    /// <summary>Plays for length seconds of game time.</summary>
    public class Animation : Behaviour
    {
        public float length = 1;
        float playingUntil = -1;
        public string playing { get; private set; }
        public bool isPlaying => Time.time < playingUntil;
        public void Play() => Play(name);
        public void Play(string animation) { playing = animation; playingUntil = Time.time + length; }
    }

    public static class Resources
    {
        /// <summary>Finds path + ".png" in the Resources folder beside the build.</summary>
        public static T Load<T>(string path) where T : Object, new() =>
            System.IO.File.Exists(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
    }

    public static class Debug
    {
        /// <summary>Unity's player log: standard error.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}
