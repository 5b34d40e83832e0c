// Stand-in for the Unity engine: NavMeshAgent, NavMeshObstacle and OffMeshLinkData. There is no baked NavMesh headless: an agent
// with a destination walks straight to it at its speed, turning at its angular speed, frame by frame; obstacles hold their
// settings; there are no off-mesh links.
using UnityEngine;

namespace UnityEngine.AI
{
    public struct OffMeshLinkData
    {
        public Vector3 endPos { get; internal set; }
    }

    public enum NavMeshObstacleShape { Capsule = 0, Box = 1 }

    // A MonoBehaviour here (a Behaviour on the engine) so that the frame loop moves it in Update.
    public sealed class NavMeshAgent : MonoBehaviour
    {
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public int avoidancePriority = 50;
        public bool autoTraverseOffMeshLink = true;
        public bool isStopped;

        bool m_HasPath;
        Vector3 m_Destination;

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public bool isOnOffMeshLink { get { return false; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return new OffMeshLinkData(); } }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void ResetPath() { m_HasPath = false; }

        // Moves the agent by a relative offset at once, outside its path.
        public void Move(Vector3 offset) { transform.position = transform.position + offset; }

        public void CompleteOffMeshLink() { }

        void Update()
        {
            if (!m_HasPath || isStopped) return;
            Vector3 pos = transform.position;
            Vector3 to = m_Destination - pos;
            if (to.sqrMagnitude < 1e-8f) { m_HasPath = false; return; }
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            transform.position = Vector3.MoveTowards(pos, m_Destination, speed * Time.deltaTime);
            if ((transform.position - m_Destination).sqrMagnitude < 1e-8f) m_HasPath = false;
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public float radius = 0.5f;
        public float height = 1f;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public NavMeshObstacleShape shape = NavMeshObstacleShape.Capsule;
        public bool carving;
        public float carvingMoveThreshold = 0.1f;
        public float carvingTimeToStationary = 0.5f;
    }
}
