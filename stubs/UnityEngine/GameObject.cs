// Stand-in for the Unity engine (not the engine): a GameObject joins the loaded scene, holds its
// components, and is found by name or tag while active.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isPrefab;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        /// <summary>A RectTransform among the types makes this a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating wakes what has not woken yet; deactivating stops the coroutines below.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            // Only Awake and the coroutine stop happen here, and no OnEnable or OnDisable is sent,
            // unlike Unity, which sends them when an object is activated or deactivated.
            foreach (Component c in Engine.ComponentsBelow(this))
            {
                if (value)
                {
                    Engine.AwakeWhenActive(c);
                }
                else if (c is MonoBehaviour behaviour)
                {
                    Engine.StopCoroutines(behaviour);
                }
            }
        }

        public bool CompareTag(string tagName) => tag == tagName;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake runs at once when the object is active (after the layout, while a scene loads).</summary>
        public Component AddComponent(Type componentType)
        {
            Component c = Attach(componentType);
            Engine.AwakeWhenActive(c);
            return c;
        }

        internal Component Attach(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && IsAlive(c))
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                // The name is matched whole, so a slash-separated path finds nothing unless some
                // object has that exact name, unlike Unity, where a name with a slash is looked up
                // as a path in the hierarchy.
                if (go.name == name && IsAlive(go) && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.tag == tag && IsAlive(go) && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
