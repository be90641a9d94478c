// Stand-in for Unity's navigation (UnityEngine.AI): the agent walks straight to its destination, no mesh.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathInvalid }

    public class NavMeshAgent : Behaviour
    {
        readonly float speed = 3.5f;
        bool hasPath, stopped;
        Vector3 destination;
        public NavMeshPathStatus pathStatus { get; private set; } = NavMeshPathStatus.PathInvalid;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;
        public Vector3 nextPosition { get; set; }

        bool Active(string call)
        {
            if (!isActiveAndEnabled) Debug.LogError($"\"{call}\" can only be called on an active agent that has been placed on a NavMesh.");
            return isActiveAndEnabled;
        }
        // As in the Unity versions this project was written for, a new destination also resumes a stopped agent.
        public bool SetDestination(Vector3 target)
        {
            if (!Active("SetDestination")) return false;
            (destination, hasPath, stopped, pathStatus) = (target, true, false, NavMeshPathStatus.PathComplete);
            return true;
        }
        public void Stop() { if (Active("Stop")) stopped = true; }
        public void Resume() { if (Active("Resume")) stopped = false; }
        public void ResetPath() { if (Active("ResetPath")) hasPath = false; }

        internal override void Tick(float deltaTime)
        {
            if (!hasPath || stopped) return;
            Vector3 step = destination - transform.position;
            step.y = 0;
            // Turns to face its destination at once and moves at a fixed 3.5 units a second,
            // unlike Unity's agent, which turns at its angular speed and accelerates.
            if (step.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(step);
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
            nextPosition = transform.position;
        }
    }
}
