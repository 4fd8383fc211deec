// Stand-in for the Unity engine (UnityEngine): objects, the hierarchy and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as engine objects do.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies a GameObject with its children and components under the parent. References to the
        /// original's components point at the copy's, and events keep only the calls wired in the scene.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here; any other original fails this cast, whereas
            // Unity's Instantiate also copies a component together with its object.
            GameObject copy = CopyObjects((GameObject)(Object)original, parent, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                    CopyFields(component, pair.Value, copies);
            }
            copy.name = original.name + "(Clone)";
            SceneManager.AwakeIfLoaded(copy);
            return (T)(Object)copy;
        }

        static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, original.transform.GetType());
            copy.active = original.active;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                    copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
                CopyObjects(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(object original, object copy, Dictionary<Object, Object> copies)
        {
            for (Type type = original.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                // Every instance field is copied, including private fields without SerializeField,
                // whereas Unity's Instantiate carries over only serialized fields.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(original);
                    if (value is Object o && copies.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is UnityEventBase e)
                        value = e.CopyPersistent();
                    field.SetValue(copy, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        /// <summary>Of the component types, only RectTransform is taken: it becomes the transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform());
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Attach(new T());
            SceneManager.AwakeIfLoaded(this, component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (active != value)
                SceneManager.Show(this, value ? "shown" : "hidden");
            active = value;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal void Destroy()
        {
            // The object and its whole tree are marked destroyed at once and stay in their
            // parent's children. Unity's Destroy takes effect at the end of the frame and then
            // detaches the object.
            destroyed = true;
            foreach (Component component in components)
                component.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);

        /// <summary>Ends only the routines started through this behaviour.</summary>
        public void StopAllCoroutines() => Coroutine.StopAll(this);
    }
}
