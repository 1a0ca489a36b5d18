// A stand-in for Unity's engine: its objects, and the frame that runs them. It draws nothing and
// detects no collisions: the host reports contacts and plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool gone => false;

        // Destroy happens at the end of the frame; then the object compares equal to null.
        public static void Destroy(GameObject obj) => World.destroyed.Add(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Only the original's own components are copied, each by a shallow MemberwiseClone,
            // and no Awake runs. Its child objects are not copied, unlike Unity, which clones the
            // whole hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            foreach (var component in original.components.Skip(1))
            {
                var copied = (Component)component.MemberwiseClone();
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.objects.Add(this);
        }

        internal override bool gone => destroyed;
        internal bool live => !destroyed && active && (transform.parent == null || transform.parent.gameObject.live);
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => active = value;
        public static GameObject Find(string name) => World.objects.FirstOrDefault(o => o.name == name && o.live);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool gone => gameObject.gone;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// Turning enabled off here only withholds Start, Update and OnGUI; no OnEnable or
        /// OnDisable is sent, unlike Unity.
        /// </summary>
        public bool enabled = true;

        // Runs the coroutine to its first yield now; the world resumes it when it is due.
        public void StartCoroutine(IEnumerator routine) => World.Resume(new World.Coroutine { owner = this, steps = routine });
    }

    // Rotation is about z only. A child keeps its offset from its parent.
    public class Transform : Component
    {
        Transform above;
        Vector3 offset;
        public Quaternion rotation;

        public Vector3 position
        {
            get => above == null ? offset : above.position + offset;
            set => offset = above == null ? value : value - above.position;
        }

        public Transform parent
        {
            get => above;
            set { var kept = position; above = value; position = kept; }
        }

        public Vector3 up
        {
            get { float angle = rotation.eulerAngles.z / Mathf.Rad2Deg; return new Vector3(-MathF.Sin(angle), MathF.Cos(angle)); }
        }

        /// <summary>
        /// The translation is added to the local offset without rotation, unlike Unity, whose
        /// Translate(Vector3) moves along the object's own rotated axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => offset = offset + translation;
    }

    // The engine's side that the host drives: one world, its clock and its frames.
    public static class World
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
            public int frame;
        }

        public static List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static List<GameObject> destroyed = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static double time;
        static int frame;

        // Destroys every object and puts in their place the ones that the scene's builder makes.
        public static void Load(string name)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            scene = name;
            SceneManager.builders[name]();
        }

        public static void Frame(double seconds)
        {
            time += seconds;
            frame++;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours())
            {
                Send(behaviour, "Update");
            }
            foreach (var routine in coroutines.ToList())
            {
                if (routine.frame < frame && routine.due <= time + 1e-6 && routine.owner.gameObject.live)
                {
                    coroutines.Remove(routine);
                    Resume(routine);
                }
            }
            foreach (var behaviour in Behaviours())
            {
                Send(behaviour, "OnGUI");
            }
            foreach (var gameObject in destroyed)
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
            destroyed.Clear();
            if (SceneManager.loading != null)
            {
                Load(SceneManager.loading);
                SceneManager.loading = null;
            }
        }

        // A contact that the physics reports: triggers when either collider is one, else collisions.
        // Only objects that are there and have colliders meet.
        public static void Contact(GameObject a, GameObject b)
        {
            // No Rigidbody2D is needed here, unlike Unity, which sends these messages only when
            // one of the two objects has one.
            Collider2D first = a?.GetComponent<Collider2D>(), second = b?.GetComponent<Collider2D>();
            if (first == null || second == null)
            {
                return;
            }
            bool trigger = first.isTrigger || second.isTrigger;
            SendAll(a, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? second : new Collision2D { collider = second });
            SendAll(b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? first : new Collision2D { collider = first });
        }

        internal static void Resume(Coroutine routine)
        {
            if (routine.steps.MoveNext())
            {
                routine.due = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
                routine.frame = frame;
                coroutines.Add(routine);
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        // Messages are found by name, private ones included, and reach only active objects.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            if (behaviour.gameObject.live)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
            }
        }
    }
}
