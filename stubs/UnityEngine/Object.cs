// Stand-in for the Unity engine (not the engine): the base of every engine object, with Unity's
// fake null (a destroyed object equals null and is false), Destroy, Instantiate and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";

        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        internal static bool IsAlive(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a);
            bool bNull = !IsAlive(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => IsAlive(o);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && !IsAlive(this);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Gives the name alone, unlike Unity, which adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsAlive(obj))
            {
                Engine.pendingDestroy.Add(obj);
            }
        }

        /// <summary>Keeps the object's whole hierarchy through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Walks up and marks the root, so passing a child keeps its whole hierarchy,
                // unlike Unity, which warns that this only works for root objects.
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                root.gameObject.keepOnLoad = true;
            }
        }

        /// <summary>Every live component of that type on an active object, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);

        /// <summary>
        /// Copies the object's GameObject with its children and components into the scene. A reference
        /// inside the copy to a part of the original points at the copy's own part.
        /// </summary>
        private static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            var created = new List<(Component source, Component copy)>();
            GameObject copy = CopyTree(source, parent, map, created);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            foreach (var (from, to) in created)
            {
                CopyFields(from, to, map);
            }
            foreach (var (from, to) in created)
            {
                Engine.AwakeWhenActive(to);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component source, Component copy)> created)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelf;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (source.transform is RectTransform sourceRect)
            {
                ((RectTransform)copy.transform).sizeDelta = sourceRect.sizeDelta;
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component part = copy.Attach(c.GetType());
                map[c] = part;
                created.Add((c, part));
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, copy.transform, map, created);
            }
            return copy;
        }

        /// <summary>
        /// Copies what the engine would keep of a component: every field of an engine part, and the
        /// serialized fields (public or [SerializeField]) of a script. Lists and arrays are copied.
        /// </summary>
        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public or [SerializeField] field is copied whatever its type, even a
                    // delegate or a class without [Serializable], unlike Unity, where such a field
                    // in the copy keeps what the copy's own initializer gave it.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!engineType && !serialized))
                    {
                        continue;
                    }
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
            if (source is Behaviour b)
            {
                ((Behaviour)target).enabled = b.enabled;
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        newArray.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                // A dictionary is copied entry by entry, unlike Unity, which does not serialize
                // dictionaries and so does not carry them into the copy.
                case IDictionary dictionary:
                    var newDictionary = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        newDictionary.Add(entry.Key, entry.Value);
                    }
                    return newDictionary;
                default:
                    return value;
            }
        }
    }
}
