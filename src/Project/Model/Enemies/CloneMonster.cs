/*
 * An enemy that chases the hero after detection. The first time its health reaches 0 while it is
 * not paused, it bursts into childrenAmount monsters spread evenly on a circle of radius 4, then
 * dies. Children jump with DOTween from the clone's position to navmesh points. They are
 * initialized only if, when the jump ends, the hero is alive and this clone is not paused. If
 * killed while paused, it dies without splitting.
 */
using UnityEngine;
using DG.Tweening;

namespace Project.Model.Enemies
{
    public class CloneMonster : Enemy
    {
        [SerializeField] private int childrenAmount = 3;
        [SerializeField] private Monster childMonster = null;
        [SerializeField] private ParticleSystem explosionEffect = null;
        [SerializeField] private GameObject shadow = null;

        public override void Init(bool forceChase)
        {
            stateType = EnemyState.Idle;
            hero = FindObjectOfType<Hero>();
        }

        public override void OnUpdate()
        {
            if (stateType == EnemyState.Idle)
            {
                if (Detect())
                {
                    stateType = EnemyState.Chase;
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
        }

        public override void Resume()
        {
            stateType = EnemyState.Idle;
            ResetMoveSpeed();
        }

        public override void ApplyAttack(int point)
        {
            // Checking for the Clone state keeps a later hit from starting a second split.
            if (0 == RemoveHealthPoint(point) && stateType != EnemyState.Clone)
            {
                if (stateType == EnemyState.Pause)
                {
                    Dead(true);
                }
                else
                {
                    stateType = EnemyState.Clone;
                    Clone();
                }
            }
        }
        
        public override void Freeze(float duration)
        {
            StartCoroutine(FreezeRoutine(duration));
        }

        private void Clone()
        {
            // The clone stops and disables its collider before spawning, then dies once the
            // children exist.
            Stand();
            SetColliderOff();
            SpawnChildren();
            Dead(true);
        }

        private void SpawnChildren()
        {
            Instantiate(explosionEffect, transform.position, Quaternion.identity);
            for (int i = 0; i < childrenAmount; i++)
            {
                // Angles are evenly spaced around the circle: with 3 children they are 0, 120 and
                // 240 degrees, each at distance 4.
                Vector2 point = GetPosition(i * (360f / childrenAmount), 4);
                UnityEngine.AI.NavMeshHit hit;
                // A position is skipped unless the navmesh is within 0.1 units of it, so fewer
                // than childrenAmount children can appear.
                if (UnityEngine.AI.NavMesh.SamplePosition(transform.position + new Vector3(point.x, 0, point.y), out hit, 0.1f, 1 << LayerMask.NameToLayer("Default")))
                {
                    Monster newChild = Instantiate(childMonster, transform.position, Quaternion.identity);
                    // A single jump of height 3 lasting 0.5 s, from the clone's position to the
                    // sampled point.
                    newChild.transform.DOJump(hit.position, 3f, 1, 0.5f, false)
                    .OnComplete(() =>
                    {
                        // A child that lands while the hero is dead or this clone is paused stays
                        // uninitialized.
                        if (!hero.isDead && stateType != EnemyState.Pause)
                        {
                            newChild.Init(false);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Converts degrees to radians and returns the point on the XZ plane as a Vector2 of (x,
        /// z). For example, angle 90 with distance 4 gives about (0, 4).
        /// </summary>
        private Vector2 GetPosition(float angle, float distance)
        {
            float theta = (Mathf.PI * angle) / 180.0f;

            var x = distance * Mathf.Cos(theta);
            var z = distance * Mathf.Sin(theta);

            return new Vector2(x, z);
        }
    }
}
