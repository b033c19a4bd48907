/*
 * Obstacle kinds and a value-type record placing one obstacle by position and rotation vectors.
 */
using UnityEngine;

namespace  Project.Model
{
    public enum ObstacleType
    {
        None,
        Spike,
        Cogwheel_Rail,
        Cogwheel,
    }
    public struct MapObstacleContent
    {
        public ObstacleType type;
        public Vector3 position;
        public Vector3 rotation;

    }
}
