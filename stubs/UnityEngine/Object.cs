// Stand-in for Unity: objects, the scene tree and components, with only the members the game's
// scripts and the example host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        private static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        /// <summary>Clones the whole hierarchy, then wakes the clones, parents first.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = Copy(original, parent, original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.Wake();
            return clone;
        }

        private static GameObject Copy(GameObject original, Transform parent, string name)
        {
            GameObject clone = new(name) { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                // Scripts start afresh, as their fields are not serialized; engine parts keep their settings.
                Component copy = component is MonoBehaviour ? (Component)Activator.CreateInstance(component.GetType()) : component.Copy();
                clone.Attach(copy);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, clone.transform, child.name);
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public bool activeSelf { get; internal set; } = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.roots.Add(transform);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new();
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Wake();
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Wake();
            else if (was && !activeInHierarchy)
                Engine.Halt(this);
        }

        /// <summary>Awake for every behaviour not yet woken in the shown part of this hierarchy, parents first.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.awake)
                    behaviour.Wake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        /// <summary>Calls the named method, public or not, on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Engine.Call(component, methodName, value);
        }

        /// <summary>Finds an object by its path from a top-level object, shown or not.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            Transform top = Engine.roots.Find(t => t.name == parts[0]);
            return (parts.Length == 1 ? top : top?.Find(parts[1]))?.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Components of shown objects only: this object first, then depth first in child order.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new();
            GetComponentsInChildren(list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> result)
        {
            result.Clear();
            Collect(transform, result);
        }

        private static void Collect<T>(Transform at, List<T> result)
        {
            if (!at.gameObject.activeSelf)
                return;
            foreach (Component component in at.gameObject.components)
                if (component is T found)
                    result.Add(found);
            foreach (Transform child in at.children)
                Collect(child, result);
        }

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Detach();
            parent = newParent;
            (newParent is null ? Engine.roots : newParent.children).Add(this);
            position = world;
        }

        internal void Detach() => (parent is null ? Engine.roots : parent.children).Remove(this);

        /// <summary>Walks children by name along a path such as "a/b", shown or not.</summary>
        public Transform Find(string path)
        {
            Transform at = this;
            foreach (string part in path.Split('/'))
            {
                at = at.children.Find(t => t.name == part);
                if (at is null)
                    return null;
            }
            return at;
        }

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = (worldPosition - position).normalized;
            rotation = new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Asin(d.y), 0));
        }
    }
}
