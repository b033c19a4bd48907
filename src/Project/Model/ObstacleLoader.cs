/*
 * Spawns each obstacle listed in the map from the Resources prefab "Obstacles/<type>", using its
 * position and Euler rotation. Init is called on each one only after all are spawned, so an Init
 * can find the other obstacles, as Cogwheel does with its rails.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Project.Model
{
    public class ObstacleLoader
    {
        public List<Obstacle> LoadObstacles(Map map)
        {
            var obstacles = new List<Obstacle>();
            foreach (var mapObstacle in map.GetObstacleContents())
            {
                var resource = Resources.Load<Obstacle>
                (string.Format("Obstacles/{0}", mapObstacle.type));
                var obstacle = Object.Instantiate(resource, mapObstacle.position, Quaternion.Euler(mapObstacle.rotation));
                obstacles.Add(obstacle);
            }
            foreach (var obstacle in obstacles)
            {
                obstacle.Init();
            }
            return obstacles;
        }
    }
}
