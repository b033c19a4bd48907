/*
 * Spawns each enemy listed in the map from Resources at its given position; type A at level 2
 * loads "Enemies/A_Lv2".
 */
using UnityEngine;

namespace Project.Model
{
    public class EnemyLoader
    {
        public void LoadEnemies(Map map)
        {
            foreach (var enemyContent in map.GetEnemyContents())
            {
                var path = $"{enemyContent.type}_Lv{enemyContent.level}";

                var prefab = Resources.Load<Enemy>("Enemies/" + path);

                Object.Instantiate(prefab, enemyContent.position, Quaternion.identity);
            }
        }
    }
}
