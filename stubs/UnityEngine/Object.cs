// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, MonoBehaviour,
// Transform, RectTransform): objects, components, hierarchy, activation and coroutines.
// Unity itself can't run here; the messages are sent by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, dying;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// Any object is accepted and the root of its hierarchy is kept, unlike Unity, which works
        /// only on root GameObjects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.Keep(((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject);
        public static T FindObjectOfType<T>() where T : Object => Engine.All().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            Engine.Created(this);
        }

        public bool activeInHierarchy => !destroyed && !Engine.Stopped && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable is sent from here, unlike Unity, which calls Awake at once when
            // the object is active.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<(IEnumerator routine, float wakeAt, bool realtime, int frame)> routines = new List<(IEnumerator, float, bool, int)>();

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            // The local position is kept, so the world position moves, unlike Unity, which keeps
            // the world position. A null parent throws here, where Unity makes the transform a
            // root.
            set
            {
                parentTransform?.children.Remove(this);
                Engine.Unroot(gameObject);
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // eulerAngles never enter positions, unlike Unity, where a parent's rotation turns its
            // children's offsets.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 d = point - position, s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }

        public void Translate(Vector3 translation) => position += translation;
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
