// Stand-in for the Unity engine (not the engine): the host's side. It keeps the loaded scene's
// objects, runs one frame of 1/60 s at a time, sends the messages (Awake, Start, FixedUpdate,
// Update, ...) by name, steps the coroutines, applies the destroys and loads scenes from layouts
// registered in build order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly List<(string name, Action layout)> scenes = new List<(string, Action)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool loading;
        private static string pendingScene;

        public static int frameCount { get; private set; }

        internal static string activeSceneName { get; private set; } = "";

        internal static List<string> SceneNames => scenes.Select(s => s.name).ToList();

        /// <summary>Registers a scene layout; the order of the calls is the build order.</summary>
        public static void AddScene(string name, Action layout)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, layout));
        }

        /// <summary>Keeps the object and its children out of the scene: they get no messages.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            pendingAwake.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform)
            {
                MakePrefab(child.gameObject);
            }
            return go;
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.Any(s => s.name == name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, lays out the scene, then wakes its
        /// active objects.
        /// </summary>
        public static bool LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                RequestScene(name);
                return false;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeSceneName = name;
            loading = true;
            try
            {
                scenes[index].layout();
            }
            finally
            {
                loading = false;
            }
            foreach (Component c in pendingAwake.ToList())
            {
                pendingAwake.Remove(c);
                AwakeWhenActive(c);
            }
            return true;
        }

        /// <summary>
        /// Ends every object, coroutine and pending change, and sets time and input back; the frame
        /// count goes on, so no earlier press is seen again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingAwake.Clear();
            pendingScene = null;
            activeSceneName = "";
            Time.Reset();
            InputSystem.InputSystem.ReleaseAll();
            Application.isQuitting = false;
        }

        /// <summary>
        /// One frame: Start for the new behaviours, and for those their Start creates; FixedUpdate and
        /// the physics step while time runs; Update; the agents and animations; the coroutines; then
        /// the destroys and a scene load.
        /// </summary>
        public static void RunFrame()
        {
            frameCount++;
            Time.BeginFrame();
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            List<MonoBehaviour> behaviours = Behaviours();
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.started && b.isActiveAndEnabled)
                    {
                        Send(b, "FixedUpdate");
                    }
                }
                Physics.Step();
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }
            AI.NavMeshAgent.StepAll();
            Animator.StepAll();
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.lastStepFrame == frameCount)
                {
                    continue;
                }
                if (!Object.IsAlive(c.owner) || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (c.Ready)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in pendingDestroy.ToList())
            {
                pendingDestroy.Remove(o);
                if (Object.IsAlive(o))
                {
                    DestroyNow(o);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static List<MonoBehaviour> Behaviours() =>
            objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<T> Live<T>() where T : Object =>
            objects.Where(go => Object.IsAlive(go) && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).Where(Object.IsAlive).ToList();

        internal static List<Component> ComponentsBelow(GameObject go)
        {
            var found = new List<Component>(go.components);
            foreach (Transform child in go.transform)
            {
                found.AddRange(ComponentsBelow(child.gameObject));
            }
            return found;
        }

        /// <summary>Awake once, when the object is in the scene and active; deferred while a scene loads.</summary>
        internal static void AwakeWhenActive(Component c)
        {
            if (c.awoken || c.gameObject.isPrefab || !Object.IsAlive(c) || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (loading)
            {
                if (!pendingAwake.Contains(c))
                {
                    pendingAwake.Add(c);
                }
                return;
            }
            c.awoken = true;
            if (c is MonoBehaviour b)
            {
                Send(b, "Awake");
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner)
                {
                    c.done = true;
                }
            }
        }

        /// <summary>Sends a message to every enabled script of an active object that has the method.</summary>
        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    Send(b, method, args);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name found first from the most derived class up, public or not,
        /// taking the arguments (or none); an exception is logged as the engine does, and play goes on.
        /// </summary>
        internal static bool Send(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), method, args.Length);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] parameters = m.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                values[i] = i < args.Length && args[i] is IConvertible && parameters[i].ParameterType.IsPrimitive
                    ? Convert.ChangeType(args[i], parameters[i].ParameterType)
                    : i < args.Length ? args[i] : parameters[i].DefaultValue;
            }
            try
            {
                object result = m.Invoke(target, values);
                if (result is System.Collections.IEnumerator routine)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMessage(Type type, string method, int argCount)
        {
            if (messages.TryGetValue((type, method, argCount), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == method).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount)
                    ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
                    ?? candidates.FirstOrDefault(m => m.GetParameters().Skip(argCount).All(p => p.IsOptional));
            }
            messages[(type, method, argCount)] = found;
            return found;
        }

        private static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour b)
                    {
                        StopCoroutines(b);
                    }
                }
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b);
                }
            }
        }
    }
}
