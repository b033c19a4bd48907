using Project.Model;
using UnityEngine;

namespace Project.MapEditor
{
    public class Obstacle : MonoBehaviour
    {
        [SerializeField] private ObstacleType type = ObstacleType.None;

        public new ObstacleType GetType()
        {
            return type;
        }
    }
}
