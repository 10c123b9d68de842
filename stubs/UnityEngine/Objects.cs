// Part of the stand-in for the Unity engine: the object model, the scene and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject g) return GameObject.Clone(g, null) as T;
            // Unity also clones components by copying their whole object; this stub throws for
            // anything but a GameObject.
            throw new ArgumentException("Instantiate takes a GameObject here");
        }

        public static void Destroy(Object o)
        {
            // Removal is immediate in this stub; Unity waits until the end of the current frame.
            if (o is GameObject g) g.Remove();
            else if (o is Component c && !(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal Object Copy()
        {
            Object o = (Object)MemberwiseClone();
            o.id = ++lastId;
            return o;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        /// <summary>
        /// Matches whole names only, over every object in creation order; Unity's Find also takes
        /// slash-separated paths and skips inactive objects.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is UI.IUIComponent && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
            Attach(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<Component> Components => components.ToList();

        /// <summary>Every component of type T on the live objects, in creation order.</summary>
        internal static List<T> All<T>() => scene.ToList().SelectMany(g => g.Components).OfType<T>().ToList();

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) unstarted.Add(m);
        }

        void ReplaceTransform(RectTransform r)
        {
            Transform old = transform;
            r.gameObject = this;
            r.localPosition = old.localPosition;
            r.localRotation = old.localRotation;
            r.localScale = old.localScale;
            r.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = r;
            r.children = old.children;
            foreach (Transform child in r.children) child.parentTransform = r;
            components[0] = r;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            transform.parentTransform?.children.Remove(transform);
            destroyed = true;
            scene.Remove(this);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject g = (GameObject)original.Copy();
            g.name = parent == null ? original.name + "(Clone)" : original.name;
            g.components = new List<Component>();
            scene.Add(g);
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.Copy();
                g.Attach(copy);
                if (copy is Transform t) t.children = new List<Transform>();
            }
            g.transform.parentTransform = parent;
            parent?.children.Add(g.transform);
            if (parent == null) g.transform.localPosition = original.transform.position;
            foreach (Transform child in original.transform.children) Clone(child.gameObject, g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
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

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchorMin, anchorMax;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
