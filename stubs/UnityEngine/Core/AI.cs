// Stand-in for the Unity engine's navigation: agents walk straight to their destination over a flat, everywhere-walkable mesh.
using System;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // This stub always succeeds at the source point, whereas Unity returns false when no
            // NavMesh lies within maxDistance.
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshSurface : MonoBehaviour
    {
        /// <summary>
        /// The body is empty: nothing is baked, unlike the real component.
        /// </summary>
        public void BuildNavMesh() { }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;

        public float speed { get; set; } = 3.5f;
        public float radius { get; set; } = 0.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool updateRotation { get; set; } = true;
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }

        public float remainingDistance
        {
            get { var p = transform.position; return hasPath ? (float)Math.Sqrt((target.x - p.x) * (target.x - p.x) + (target.z - p.z) * (target.z - p.z)) : 0f; }
        }

        public bool SetDestination(Vector3 target) { this.target = target; hasPath = true; return true; }
        public void Move(Vector3 offset) { transform.position = transform.position + offset; }

        // Each frame: straight toward the destination on the ground plane at speed, stopping within stoppingDistance.
        internal void Step()
        {
            float left = remainingDistance;
            if (!hasPath || isStopped || left <= stoppingDistance || left < 1e-4f) return;
            var p = transform.position;
            var dir = new Vector3((target.x - p.x) / left, 0f, (target.z - p.z) / left);
            transform.position = p + dir * Math.Min(speed * Time.deltaTime, left);
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
