// Stand-in for the Unity engine (not the engine): components, behaviours and MonoBehaviour with its
// coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public string tag => gameObject.tag;

        public bool CompareTag(string tagName) => gameObject.CompareTag(tagName);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool started;

        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && IsAlive(this) && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // StartCoroutine starts the routine even when the object is inactive, unlike Unity,
            // which logs an error and starts nothing then.
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits scaled time, so it stalls while the time scale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        private object waitingOn;
        private double resumeAt;
        internal int lastStepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => waitingOn switch
        {
            WaitForSeconds => Time.timeValue >= resumeAt,
            Coroutine other => other.done,
            _ => true,
        };

        /// <summary>
        /// Runs until the routine waits: null waits a frame, WaitForSeconds scaled time, a Coroutine
        /// its end; an IEnumerator runs inside this one, and anything else is done at once.
        /// </summary>
        internal void Advance()
        {
            lastStepFrame = Engine.frameCount;
            waitingOn = null;
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                // A yielded value of any other kind, such as 0, matches no case, and the loop runs
                // on in the same call, unlike Unity, where such a value waits a frame.
                switch (top.Current)
                {
                    case null:
                        return;
                    case WaitForSeconds wait:
                        waitingOn = wait;
                        resumeAt = Time.timeValue + wait.seconds;
                        return;
                    case Coroutine other:
                        if (!other.done)
                        {
                            waitingOn = other;
                            return;
                        }
                        break;
                    case IEnumerator inner:
                        stack.Push(inner);
                        break;
                }
            }
            done = true;
        }
    }
}
