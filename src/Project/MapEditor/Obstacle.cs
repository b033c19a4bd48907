/*
 * Holds a placed obstacle's type as an inspector field, defaulting to None and read through a
 * getter.
 */
using Project.Model;
using UnityEngine;

namespace Project.MapEditor
{
    public class Obstacle : MonoBehaviour
    {
        [SerializeField] private ObstacleType type = ObstacleType.None;

        public ObstacleType GetObstacleType()
        {
            return type;
        }
    }
}
