/*
 * A boss enemy that stays idle until Detect succeeds, then chases the hero and, on a repeating
 * coroutine, spawns waves of child monsters around a random point 20 units away. Each wave first
 * places SpawnPoint markers on the navmesh, waits spawnDelay, then replaces each marker with a
 * child Monster that stays in the children list until its onDead callback removes it. Pause stops
 * the wave coroutine, destroys pending markers and pauses every tracked child. Resume returns the
 * boss to Idle, so it must detect the hero again before a new wave routine starts. On death the
 * boss clears markers and children before calling Dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Project.Util;

namespace Project.Model.Enemies
{
    public class BossMonster : Enemy
    {
        [SerializeField] private Monster child = null;
        [SerializeField] private SpawnPoint spawnPoint = null;
        /// <summary>
        /// Wave size, wave interval and marker delay, filled by SetSpawnStats from the Config
        /// asset. If the enemy type is neither boss kind they keep their default of 0, and each
        /// wave then creates no markers.
        /// </summary>
        int childrenAmount;
        float spawnSpeed;
        float spawnDelay;
        /// <summary>
        /// Handle of the running wave coroutine. StopSpawnChildrenRoutine stops it but leaves the
        /// handle set.
        /// </summary>
        Coroutine spawnChildrenRoutine;
        /// <summary>
        /// Markers of the wave that is waiting out spawnDelay. SpawnChildren empties it, and so
        /// does ClearSpawnPoints.
        /// </summary>
        List<SpawnPoint> spawnPoints = new List<SpawnPoint>();
        /// <summary>
        /// Live children. Entries leave through their onDead callback or through DestroyChildren.
        /// </summary>
        List<Monster> children = new List<Monster>();

        public override void Init(bool forceChase)
        {
            stateType = EnemyState.Idle;
            hero = FindObjectOfType<Hero>();
            // Stats must be loaded here, before OnUpdate can start the wave routine that reads
            // them.
            SetSpawnStats();
        }

        public override void OnUpdate()
        {
            if (stateType == EnemyState.Idle)
            {
                if (Detect())
                {
                    stateType = EnemyState.Chase;
                    // The routine starts only on the Idle-to-Chase transition, so it runs once per
                    // detection. After Resume the boss is Idle again, and a new routine starts at
                    // the next detection.
                    StartSpawnChildrenRoutine(hero);
                }
            }
            else if (stateType == EnemyState.Chase)
            {
                MoveTo(hero.transform.position);
            }
        }

        public override void Pause()
        {
            stateType = EnemyState.Pause;
            Stand();
            StopSpawnChildrenRoutine();
            // Markers of an interrupted wave are destroyed so none linger while paused. The next
            // wave places fresh ones.
            ClearSpawnPoints();
            PauseChildren();
        }

        public override void Resume()
        {
            stateType = EnemyState.Idle;
            ResetMoveSpeed();
            ResumeChildren();
        }

        public override void ApplyAttack(int point)
        {
            // Cleanup runs only when RemoveHealthPoint reports exactly 0. The routine is stopped
            // first so that no wave spawns after the children are cleared.
            if (RemoveHealthPoint(point) == 0)
            {
                StopSpawnChildrenRoutine();
                ClearSpawnPoints();
                DestroyChildren();
                Dead(true);
            }
        }

        public override void Freeze(float duration)
        {
            StartCoroutine(FreezeRoutine(duration));
        }

        void SetSpawnStats()
        {
            // Loaded from a Resources asset named "Config" each time this runs.
            Config config = Resources.Load<Config>("Config");

            if (GetEnemyType() == EnemyType.Boss_Monster)
            {
                childrenAmount = config.bossChildrenAmount;
                spawnSpeed = config.bossSpawnSpeed;
                spawnDelay = config.bossSpawnDelay;
            }
            else if (GetEnemyType() == EnemyType.Strong_Boss_Monster)
            {
                childrenAmount = config.strongBossChildrenAmount;
                spawnSpeed = config.strongBossSpawnSpeed;
                spawnDelay = config.strongBossSpawnDelay;
            }
        }

        void StartSpawnChildrenRoutine(Hero hero)
        {
            spawnChildrenRoutine = StartCoroutine(SpawnChildrenRoutine(hero));
        }

        void StopSpawnChildrenRoutine()
        {
            if (spawnChildrenRoutine != null)
            {
                StopCoroutine(spawnChildrenRoutine);
            }
        }

        IEnumerator SpawnChildrenRoutine(Hero hero)
        {
            // Loops until stopped. With spawnSpeed 3 and spawnDelay 1, markers appear 3 s after
            // the start and children 1 s later, giving one wave every 4 s.
            while (true)
            {
                yield return new WaitForSeconds(spawnSpeed);
                float spawnRange = 20f;
                float angle = Random.Range(0f, 360f);
                Vector3 direction = UtilMath.AngleToDirection(angle);
                // The wave centre lies 20 units from the boss in a random direction. Individual
                // markers scatter up to 5 units around it.
                Vector3 spawnPosition = transform.position + direction * spawnRange;
                CreateSpawnPoints(spawnPoints, spawnPosition);
                yield return new WaitForSeconds(spawnDelay);
                SpawnChildren(spawnPoints);
            }
        }

        void DestroyChildren()
        {
            // Each pass takes index 0 and removes it, so the count is captured before the loop.
            // onDead is cleared before the attack, so the callback set in SpawnChildren is no
            // longer attached. The reward is raised here instead.
            for (int i = 0, length = children.Count; i < length; i++)
            {
                var child = children[0];
                if (child)
                {
                    child.onDead = null;
                    child.ApplyAttack(100);
                    onRewardOut?.Invoke(child.transform.position);
                }
                children.RemoveAt(0);
            }
            children.Clear();
        }

        void PauseChildren()
        {
            foreach (Monster child in children)
            {
                child.Pause();
            }
        }

        void ResumeChildren()
        {
            foreach (Monster child in children)
            {
                child.Resume();
            }
        }

        void ClearSpawnPoints()
        {
            foreach (var point in spawnPoints)
            {
                Destroy(point.gameObject);
            }
            spawnPoints.Clear();
        }

        /// <summary>
        /// Succeeds only where the navmesh lies within 0.1 units of center. hit.position is then
        /// the sampled point on it.
        /// </summary>
        bool NavMeshSamplePosition(Vector3 center, out UnityEngine.AI.NavMeshHit hit)
        {
            return UnityEngine.AI.NavMesh.SamplePosition(center, out hit, 0.1f, 1 << LayerMask.NameToLayer("Default"));
        }

        void CreateSpawnPoints(List<SpawnPoint> points, Vector3 center)
        {
            // Tries childrenAmount candidate positions within 5 units of center and drops any that
            // are off the navmesh. With childrenAmount 4 and one failed sample, the wave gets 3
            // markers and so 3 children.
            for (int i = 0; i < childrenAmount; i++)
            {
                float randomRange = Random.Range(0f, 5f);
                float angle = Random.Range(0f, 360f);
                Vector3 direction = UtilMath.AngleToDirection(angle);
                Vector3 position = center + direction * randomRange;
                UnityEngine.AI.NavMeshHit hit;
                if (NavMeshSamplePosition(position, out hit))
                {
                    SpawnPoint newPoint = Instantiate(spawnPoint, hit.position, Quaternion.identity);
                    
                    points.Add(newPoint);
                }
            }
        }

        void SpawnChildren(List<SpawnPoint> points)
        {
            // Each marker becomes one child at its position and is then destroyed. The list is
            // cleared afterwards so ClearSpawnPoints won't touch these destroyed markers.
            for (int i = 0; i < points.Count; i++)
            {
                Monster newChild = Instantiate(child, points[i].transform.position, Quaternion.identity);
                newChild.Init(true);
                // The closure captures this particular child. When the child dies it leaves the
                // list and raises a reward at its own position.
                newChild.onDead = () =>
                {
                    children.Remove(newChild);
                    onRewardOut?.Invoke(newChild.transform.position);
                };
                children.Add(newChild);
                Destroy(points[i].gameObject);
            }
            points.Clear();
        }
    }
}
