// Stand-in for the Unity engine (not the engine): the Animator keeps its parameters. Clips are
// assets, so the scene layout tells it what they do: when a trigger is set, a bool turns true or the
// object starts (the entry clip), which script methods to call after how many seconds, and which
// StateMachineBehaviour enters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        private List<(double due, string method, object argument)> events = new List<(double, string, object)>();
        private bool entered;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Play(name);
        }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was)
            {
                Play(name);
            }
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;

        /// <summary>The clip that plays when this trigger is set or this bool turns true.</summary>
        public Clip On(string parameter)
        {
            if (!clips.TryGetValue(parameter, out Clip clip))
            {
                clips[parameter] = clip = new Clip();
            }
            return clip;
        }

        /// <summary>The clip that plays when the object starts.</summary>
        public Clip OnEntry() => On("");

        private void Play(string parameter)
        {
            if (!clips.TryGetValue(parameter, out Clip clip))
            {
                return;
            }
            foreach ((float seconds, string method, object argument) in clip.calls)
            {
                events.Add((Time.timeValue + seconds, method, argument));
            }
            foreach (StateMachineBehaviour state in clip.states)
            {
                state.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        /// <summary>Plays the entry clip once, then calls the methods whose time has come.</summary>
        internal static void StepAll()
        {
            foreach (Animator animator in Engine.Live<Animator>().Where(a => a.enabled))
            {
                if (!animator.entered)
                {
                    animator.entered = true;
                    animator.Play("");
                }
                foreach (var due in animator.events.Where(e => e.due <= Time.timeValue).ToList())
                {
                    animator.events.Remove(due);
                    if (due.argument == null)
                    {
                        Engine.SendMessage(animator.gameObject, due.method);
                    }
                    else
                    {
                        Engine.SendMessage(animator.gameObject, due.method, due.argument);
                    }
                }
            }
        }

        public sealed class Clip
        {
            internal readonly List<(float seconds, string method, object argument)> calls = new List<(float, string, object)>();
            internal readonly List<StateMachineBehaviour> states = new List<StateMachineBehaviour>();

            /// <summary>Calls a method of the object's scripts this many seconds into the clip.</summary>
            public Clip Call(float seconds, string method, object argument = null)
            {
                calls.Add((seconds, method, argument));
                return this;
            }

            public Clip Enter(StateMachineBehaviour state)
            {
                states.Add(state);
                return this;
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
