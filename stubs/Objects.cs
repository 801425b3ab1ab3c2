// Stand-in for the game engine's object model (UnityEngine): objects, components, transforms,
// Instantiate, Destroy and messages. Nothing is drawn: components hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object reads as false, as in the engine.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go) return (T)(Object)Copy(go);
            var c = (Component)(Object)original;
            var copy = Copy(c.gameObject);
            return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject source)
        {
            var copy = CopyTree(source, null);
            foreach (var g in copy.Tree()) g.Wake();
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent)
        {
            // The copy keeps the source's name here, where Unity appends "(Clone)" to a cloned
            // object's name.
            var go = new GameObject(source.name) { tag = source.tag, self = source.self };
            var t = go.transform;
            t.parent = parent;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            ((RectTransform)t).anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                var cc = c.Copy();
                cc.gameObject = go;
                cc.awoken = cc.started = false;
                go.components.Add(cc);
            }
            foreach (Transform child in source.transform) CopyTree(child.gameObject, t);
            return go;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        // The object goes at the end of the frame, or once the delay has passed in game time.
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This stub marks the root of the target's hierarchy; Unity keeps only root objects
            // and warns when given a child.
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, kept;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws on a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity's new GameObject gets a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = activeInHierarchy;
            if (!value && was)
                foreach (var g in Tree().Where(g => g.self))
                    foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled)) b.Call("OnDisable");
            self = value;
            // Activation wakes scripts with Awake only; Unity also sends OnEnable, which this stub
            // never sends.
            if (value && activeInHierarchy)
                foreach (var g in Tree()) g.Wake();
        }

        // Awake runs once, when the object is first active.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToList().Where(c => !c.awoken))
            {
                c.awoken = true;
                c.Call("Awake");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => r.type.IsInstanceOfType(c))) components.Add(Attach((Component)Activator.CreateInstance(r.type)));
            var added = Attach(new T());
            components.Add(added);
            Wake();
            return added;
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An unknown tag gives an empty array here; Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls the method, public or private, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently here, where Unity logs an error for
            // a message with no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Instantiate's copy of this component; those with state of their own start theirs afresh.
        internal virtual Component Copy() => (Component)MemberwiseClone();

        internal void Call(string method, object arg = null)
        {
            if (this is not MonoBehaviour) return;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, all);
                if (m == null) continue;
                // Exceptions from a message reach the caller here; Unity logs them and carries on.
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
                return;
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends neither OnEnable nor OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // A new parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Only world position and rotation are kept on reparenting; Unity also keeps world
                // scale.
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
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
