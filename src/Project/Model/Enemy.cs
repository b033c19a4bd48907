/*
 * Base for enemies: Awake reads health and move speed from Config by type and level and registers
 * the enemy with EnemyManager. Update forwards each frame to the subclass's OnUpdate, and
 * subclasses build their behaviour from the protected move and battle helpers. Health only falls
 * through RemoveHealthPoint, which clamps at zero. Dead unregisters the enemy, optionally plays an
 * effect, invokes onDead and destroys the object. The hero is hurt only on trigger contact, and
 * only while stateType is neither None nor Pause.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace Project.Model
{
    public abstract class Enemy : MonoBehaviour
    {
        [SerializeField] private EnemyType type = EnemyType.Monster;
        [SerializeField] private int level = 1;
        [SerializeField] private Effect deadEffect = null;

        public Action onDead;
        public Action<Vector3> onRewardOut;

        protected Hero hero;
        protected EnemyState stateType = EnemyState.None;

        private NavMeshAgent agent;
        private Collider bodyCollider;
        private int healthPoint;
        private float moveSpeed;
        private bool isDead;

        /// <summary>
        /// False once SetColliderOff has run or health has reached zero, so callers can skip
        /// enemies that are already on their way out.
        /// </summary>
        public bool Attackable { get { return bodyCollider.enabled && 0 < healthPoint; } }
        public Bounds Bounds { get { return bodyCollider.bounds; } }

        public abstract void Init(bool forceChase);
        public abstract void OnUpdate();
        public abstract void Pause();
        public abstract void Resume();
        public abstract void ApplyAttack(int point);
        public abstract void Freeze(float duration);

        public EnemyType GetEnemyType()
        {
            return type;
        }

        #region Move
        protected bool Detect()
        {
            // Straight-line distance, ignoring walls and the navmesh; hero must have been set by
            // the subclass first.
            return Vector3.Distance(transform.position, hero.transform.position) <= Config.Instance.enemyDetectRange;
        }

        protected void MoveTo(Vector3 position)
        {
            agent.SetDestination(position);
        }

        protected void Stand()
        {
            // Zero speed plus a destination at the current position stops the agent in place
            // instead of letting it coast toward its old target; ResetMoveSpeed brings back the
            // Awake value.
            agent.speed = 0f;
            agent.SetDestination(transform.position);
        }

        protected void SetMoveSpeed(float speed)
        {
            agent.speed = speed;
        }

        protected void ResetMoveSpeed()
        {
            agent.speed = moveSpeed;
        }
        #endregion

        #region Battle
        protected int RemoveHealthPoint(int point)
        {
            // Clamps at zero: with 3 health and a 5-point hit the result is 0, not -2, so callers
            // can test the return value for zero.
            healthPoint = Mathf.Max(healthPoint - point, 0);
            return healthPoint;
        }

        protected void SetColliderOff()
        {
            bodyCollider.enabled = false;
        }

        protected void Dead(bool effectable)
        {
            // 같은 프레임에 여러 번 맞아도 한 번만 죽음
            if (isDead) return;
            isDead = true;
            if (effectable)
            {
                Effect effect = EffectManager.Instance.LoadEffect(deadEffect);
                effect.transform.position = transform.position;
                effect.Play();
            }
            // The enemy is unregistered before onDead runs; Destroy only takes effect at the end
            // of the frame.
            EnemyManager.Remove(this);
            onDead?.Invoke();
            Destroy(gameObject);
        }

        protected virtual IEnumerator FreezeRoutine(float duration)
        {
            // Keeps the prior state so it can be restored after the wait.
            EnemyState state = stateType;
            stateType = EnemyState.Freeze;
            Stand();
            yield return new WaitForSeconds(duration);
            // The state is restored only if nothing changed it during the freeze, so a state set
            // meanwhile (for example Pause) is kept, and the speed then stays as that change left
            // it.
            if (stateType == EnemyState.Freeze)
            {
                stateType = state;
                ResetMoveSpeed();
            }
        }
        #endregion

        private int GetHealthPoint(Config config)
        {
            // level is 1-based: level 1 reads index 0. For the inline three-entry arrays, a level
            // outside 1 to 3 throws IndexOutOfRangeException.
            int index = level - 1;
            switch (type)
            {
                case EnemyType.Boss_Monster:
                    return config.bossHealthPoints[index];
                case EnemyType.Strong_Boss_Monster:
                    return config.strongBossHealthPoints[index];
                case EnemyType.Strong_Monster:
                    // Example: Strong_Monster at level 2 gives strongLevel2EnemyHealthPoint.
                    return new int[] { config.strongLevel1EnemyHealthPoint, config.strongLevel2EnemyHealthPoint, config.strongLevel3EnemyHealthPoint }[index];
                case EnemyType.Strong_Speed_Monster:
                    return new int[] { config.strongLevel1SpeedEnemyHealthPoint, config.strongLevel2SpeedEnemyHealthPoint, config.strongLevel3SpeedEnemyHealthPoint }[index];
                default:
                    // Plain monsters at level 1 have a fixed health of 1 that is not read from
                    // Config.
                    return new int[] { 1, config.level2EnemyHealthPoint, config.level3EnemyHealthPoint }[index];
            }
        }

        private void Awake()
        {
            Config config = Config.Instance;
            agent = GetComponent<NavMeshAgent>();
            bodyCollider = GetComponent<Collider>();
            healthPoint = GetHealthPoint(config);
            // Move speed uses the same level - 1 index into Config.
            moveSpeed = config.enemiesMoveSpeed[level - 1];
            agent.speed = moveSpeed;
            // 나타나면 등록
            EnemyManager.Add(this);
        }

        private void Update()
        {
            OnUpdate();
        }

        private void OnTriggerEnter(Collider other)
        {
            // 전투 전이나 일시정지 중에는 공격하지 않음
            if (stateType == EnemyState.None || stateType == EnemyState.Pause) return;
            // Only colliders that carry a Hero component take damage; anything else is ignored.
            Hero target = other.GetComponent<Hero>();
            if (target) target.ApplyAttack();
        }
    }
}
