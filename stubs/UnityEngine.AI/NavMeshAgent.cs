// Stand-in for the Unity engine's navigation (not the engine): an agent walks straight over the
// ground (x and z) towards its destination at its speed. A velocity set by the game since the last
// frame moves it instead for that frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 velocityValue;
        private bool velocitySet;
        private bool hasDestination;
        private Vector3 destinationValue;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;
        public int avoidancePriority { get; set; } = 50;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }

        public Vector3 velocity
        {
            get => velocityValue;
            set
            {
                velocityValue = value;
                velocitySet = true;
            }
        }

        /// <summary>
        /// Always returns true in this stub, while Unity's agent returns false when the destination
        /// cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destinationValue = target;
            hasDestination = true;
            return true;
        }

        public void ResetPath()
        {
            hasDestination = false;
            velocityValue = Vector3.zero;
        }

        internal static void StepAll()
        {
            foreach (NavMeshAgent agent in Engine.Live<NavMeshAgent>())
            {
                if (agent.enabled)
                {
                    agent.Step(Time.deltaTime);
                }
            }
        }

        private void Step(float dt)
        {
            if (velocitySet)
            {
                velocitySet = false;
                transform.position += velocityValue * dt;
                return;
            }
            if (dt <= 0f)
            {
                return;
            }
            Vector3 toTarget = destinationValue - transform.position;
            toTarget.y = 0f;
            if (isStopped || !hasDestination || toTarget.magnitude < 1e-4f)
            {
                velocityValue = Vector3.zero;
                return;
            }
            velocityValue = toTarget.normalized * speed;
            // Moves in a straight line at full speed from the first frame and ignores
            // acceleration, angularSpeed, radius and avoidancePriority, which Unity's agent uses.
            transform.position += toTarget.normalized * Mathf.Min(speed * dt, toTarget.magnitude);
        }
    }
}
