/*
 * Asset holding tuning values for the camera, hero, enemies and bosses. Instance loads the asset
 * named "Config" from Resources on first access and caches it. The field initialisers are only
 * defaults that the saved asset's values replace.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Model
{
    [CreateAssetMenu(fileName = "Config", menuName = "Project/Config")]
    public class Config : ScriptableObject
    {
        /// <summary>
        /// Cache filled lazily by Instance; if no asset is found it stays null, and every access
        /// tries to load again.
        /// </summary>
        private static Config instance;

        public float cameraView = 40f;

        public float heroMoveSpeed = 10f;
        public float heroBreathWidth;
        public float heroAttackRange = 20f;
        public float heroAttackSpeed = 0.05f;
        public float heroTurnSpeed = 2f;
        public float heroBreathMinCooldown = 5f;
        /// <summary>
        /// The breath cooldown and duration come in min/max pairs; keep each minimum no larger than
        /// its maximum.
        /// </summary>
        public float heroBreathMaxCooldown = 10f;
        public float heroBreathMinDuration = 1f;
        public float heroBreathMaxDuration = 3f;
        public float heroBreathRange = 20f;
        public int heroBreathAttackPoint = 5;
        public int heroWaterSpellsAttackPoint = 1;
        public int heroFireMeteorsAttackPoint = 1;
        public int heroMagicRayAttackPoint = 1;
        public int heroLaserAttackPoint = 1;

        public List<float> enemiesMoveSpeed;
        public float enemyDetectRange = 20f;

        /// <summary>
        /// Per-boss health tables; their length sets how many entries exist to read.
        /// </summary>
        public int[] bossHealthPoints;

        public int[] strongBossHealthPoints;
        public int level2EnemyHealthPoint = 20;
        public int level3EnemyHealthPoint = 40;
        public int strongLevel1EnemyHealthPoint = 1;
        public int strongLevel2EnemyHealthPoint = 10;
        public int strongLevel3EnemyHealthPoint = 20;
        public int strongLevel1SpeedEnemyHealthPoint = 1;
        public int strongLevel2SpeedEnemyHealthPoint = 10;
        public int strongLevel3SpeedEnemyHealthPoint = 20;   
        /// <summary>
        /// Normal and strong bosses each have their own spawn count, spawn speed and spawn delay.
        /// </summary>
        public int bossChildrenAmount = 10;
        public float bossSpawnSpeed = 1f;
        public float bossSpawnDelay = 3f;
        public int strongBossChildrenAmount = 10;
        public float strongBossSpawnSpeed = 1f;
        public float strongBossSpawnDelay = 3f;
        public static Config Instance
        {
            get
            {
                if (instance == null) instance = Resources.Load<Config>("Config");
                return instance;
            }
        }
    }
}
