/*
 * Base behaviour for companion pets that follow the hero on a NavMesh and pick enemy targets.
 * Subclasses implement Init and the Input methods and override the state coroutines. SetState
 * stops the running state coroutine before it starts the next one, so only one state runs at a
 * time. Awake caches the main camera, the NavMeshAgent and the child Animator, so every helper
 * here needs Awake to have run. The detection helpers read EnemyManager's enemy list; all except
 * DetectNearEnemy keep only enemies whose bounds touch the camera frustum.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Linq;
namespace Project.Model
{
    public abstract class Pet : MonoBehaviour
    {
        [Header("Base")]
        [SerializeField] protected int level = 1;

        /// <summary>
        /// Used by MoveTo when the destination is off the NavMesh: beyond this distance from the
        /// hero the pet plays Run.
        /// </summary>
        protected float followDistance = 7;

        NavMeshAgent agent;
        Animator animator;
        /// <summary>
        /// Never assigned in this class, yet DetectByDistance and MoveTo dereference it, so it must
        /// be set before they run.
        /// </summary>
        protected Hero hero;
        Camera cam;

        protected enum StateType { Idle, Follow, Chase, Attack, Skill }
        /// <summary>
        /// Handle to the running state coroutine, kept so SetState can stop it before starting
        /// another.
        /// </summary>
        Coroutine stateRoutine;

        public abstract void Init(Hero hero, float followSpeed);
        public abstract void InputFollow();
        public abstract void InputFreeze();
        public abstract void InputMelt();

        public void SetPosition(Vector3 position)
        {
            // Sets the agent's simulated position directly instead of asking it to path there.
            agent.nextPosition = position;
        }

        void Awake()
        {
            cam = Camera.main;
            agent = GetComponent<NavMeshAgent>();
            animator = GetComponentInChildren<Animator>();
        }

        #region State
        protected void SetState(StateType type)
        {
            if (stateRoutine != null)
            {
                StopCoroutine(stateRoutine);
            }
            switch (type)
            {
                case StateType.Idle:
                    stateRoutine = StartCoroutine(IdleStateRoutine());
                    break;
                case StateType.Follow:
                    stateRoutine = StartCoroutine(FollowStateRoutine());
                    break;
                case StateType.Chase:
                    stateRoutine = StartCoroutine(ChaseStateRoutine());
                    break;
                case StateType.Attack:
                    stateRoutine = StartCoroutine(AttackStateRoutine());
                    break;
                case StateType.Skill:
                    stateRoutine = StartCoroutine(SkillStateRoutine());
                    break;
            }
        }

        /// <summary>
        /// Each default state routine waits one frame and ends without doing anything; subclasses
        /// override the states they use.
        /// </summary>
        protected virtual IEnumerator IdleStateRoutine()
        {
            yield return null;
        }

        protected virtual IEnumerator FollowStateRoutine()
        {
            yield return null;
        }

        protected virtual IEnumerator ChaseStateRoutine()
        {
            yield return null;
        }

        protected virtual IEnumerator AttackStateRoutine()
        {
            yield return null;
        }

        protected virtual IEnumerator SkillStateRoutine()
        {
            yield return null;
        }
        #endregion

        #region Move
        protected void SetMoveSpeed(float speed)
        {
            agent.speed = speed;
        }
        #endregion

        #region AI
        /// <summary>
        /// Keeps enemies that exist, are on screen and lie within distance of center. It sorts them
        /// by distance to the hero, not to center, and returns up to amount of the nearest, or null
        /// when none pass. Example: 5 pass with amount 3 gives the 3 closest to the hero; with
        /// amount 8 it gives all 5.
        /// </summary>
        protected Enemy[] DetectByDistance(Vector3 center, float distance, int amount)
        {
            var allEnemies = EnemyManager.GetEnemies().ToArray();
            var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(cam);
            var enemies = allEnemies.Where(x => ExistEnemy(x) &&
            GeometryUtility.TestPlanesAABB(frustumPlanes, x.Bounds) &&
            Vector3.Distance(center, x.transform.position) <= distance)
            .OrderBy(x => Vector3.Distance(hero.transform.position, x.transform.position)).ToArray();
            if (enemies.Length != 0)
            {
                amount = Mathf.Min(enemies.Count(), amount);
                return enemies.Take(amount).ToArray();
            }
            return null;
        }

        /// <summary>
        /// Same filter as DetectByDistance, but it picks amount enemies at random without repeats,
        /// because each pick is removed from the list. Example: 4 pass with amount 2 gives 2
        /// distinct random enemies. It returns null when none pass.
        /// </summary>
        protected Enemy[] DetectByRandom(Vector3 center, float distance, int amount)
        {
            var allEnemies = EnemyManager.GetEnemies().ToArray();
            var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(cam);
            var verifiedEnemies = new System.Collections.Generic.List<Enemy>();
            verifiedEnemies.AddRange(allEnemies.Where(x => ExistEnemy(x) &&
            GeometryUtility.TestPlanesAABB(frustumPlanes, x.Bounds) &&
            Vector3.Distance(center, x.transform.position) <= distance).ToArray());

            if (0 < verifiedEnemies.Count)
            {
                var enemies = new System.Collections.Generic.List<Enemy>();
                amount = Mathf.Min(amount, verifiedEnemies.Count);
                for (int i = 0; i < amount; i++)
                {
                    // The integer Random.Range excludes its upper bound, so the index always fits
                    // the shrinking list.
                    var index = Random.Range(0, verifiedEnemies.Count);
                    enemies.Add(verifiedEnemies[index]);
                    verifiedEnemies.RemoveAt(index);
                }
                return enemies.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Returns the on-screen enemy closest to the pet itself, or null when none are visible.
        /// </summary>
        protected Enemy DetectInScreen()
        {
            var allEnemies = EnemyManager.GetEnemies().ToArray();
            var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(cam);
            var enemies = allEnemies.Where(x => ExistEnemy(x) &&
            GeometryUtility.TestPlanesAABB(frustumPlanes, x.Bounds))
            .OrderBy(x => Vector3.Distance(transform.position, x.transform.position)).ToArray();

            if (enemies.Length != 0)
                return enemies.First();

            return null;
        }

        /// <summary>
        /// Ignores the camera and the active check; it filters only on Attackable and returns the
        /// enemy nearest the pet, or null.
        /// </summary>
        protected Enemy DetectNearEnemy()
        {
            var allEnemies = EnemyManager.GetEnemies().ToArray();
            var enemies = allEnemies.Where(x => x.Attackable)
            .OrderBy(x => Vector3.Distance(transform.position, x.transform.position)).ToArray();
            if (enemies.Length != 0)
                return enemies.First();
            return null;
        }

        #endregion

        #region Locomotion
        protected void LookAt(Vector3 position)
        {
            transform.LookAt(position);
        }

        protected void Stand(Vector3 position)
        {
            agent.SetDestination(position);
            PlayAnimation("Idle", 1);
        }

        protected void MoveTo(Vector3 position)
        {
            agent.SetDestination(position);

            NavMeshHit hit;
            var mask = 1 << LayerMask.NameToLayer("Default");
            // When the destination lies within 0.1 of the NavMesh, the animation follows the pet's
            // own distance to it: Run beyond 0.1, Idle otherwise. When it does not, the choice
            // falls back on the hero: Run when farther than followDistance or when the hero is
            // moving, Idle only when close and the hero's MoveDirection is zero.
            if (NavMesh.SamplePosition(position, out hit, 0.1f, mask))
            {
                var distance = Vector3.Distance(transform.position, position);
                if (0.1f < distance)
                {
                    PlayAnimation("Run", 1);
                }
                else
                {
                    PlayAnimation("Idle", 1);
                }
            }
            else
            {
                var distance = Vector3.Distance(transform.position, hero.transform.position);
                if (followDistance < distance)
                {
                    PlayAnimation("Run", 1);
                }
                else
                {
                    if (hero.MoveDirection.Equals(Vector3.zero))
                    {
                        PlayAnimation("Idle", 1);
                    }
                    else
                    {
                        PlayAnimation("Run", 1);
                    }
                }
            }
        }
        #endregion

        #region Animation
        /// <summary>
        /// With restart the state is played from its beginning on layer 0; otherwise Play is called
        /// with its default layer and time.
        /// </summary>
        protected void PlayAnimation(string name, float speed, bool restart = false)
        {
            animator.speed = speed;
            if (restart)
            {
                animator.Play(name, 0, 0);
            }
            else
            {
                animator.Play(name);
            }
        }


        /// <summary>
        /// normalizedTime is used only when restart is true and is ignored otherwise.
        /// </summary>
        protected void PlayAnimation(string name, float speed, float normalizedTime, bool restart = false)
        {
            animator.speed = speed;
            if (restart)
            {
                animator.Play(name, 0, normalizedTime);
            }
            else
            {
                animator.Play(name);
            }
        }

        protected void SetAnimationSpeed(float speed)
        {
            animator.speed = speed;
        }
        #endregion

        #region Battle
        /// <summary>
        /// Treats the pet as a one-unit cube at its position and tests that cube against the camera
        /// frustum.
        /// </summary>
        protected bool SelfInScreen()
        {
            var frustumPlanes = GeometryUtility.CalculateFrustumPlanes(cam);
            var bounds = new Bounds(transform.position, Vector3.one);
            return GeometryUtility.TestPlanesAABB(frustumPlanes, bounds);
        }

        /// <summary>
        /// Both points are flattened to height 1 so the ray runs level. The ray is infinite and
        /// tests only the Collision layer. The result is true only when the first collider hit has
        /// an Enemy component, so any other collider in between blocks the shot.
        /// </summary>
        protected bool RayCastEnemy(Vector3 origin, Vector3 target)
        {
            origin.y = 1;
            target.y = 1;
            var direction = (target - origin).normalized;
            var ray = new Ray(origin, direction);
            var layerMask = 1 << LayerMask.NameToLayer("Collision");
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, layerMask))
            {
                if (hitInfo.collider.GetComponent<Enemy>())
                    return true;
            }
            return false;
        }
        #endregion

        #region Update
        protected virtual void OnUpdate() { }

        /// <summary>
        /// Unity's Update only forwards to OnUpdate, where subclasses add their per-frame logic.
        /// </summary>
        private void Update()
        {
            OnUpdate();
        }
        #endregion

        private bool ExistEnemy(Enemy enemy)
        {
            // Unity's overloaded != treats destroyed objects as null, so destroyed and inactive
            // enemies are both rejected.
            return (enemy != null) && enemy.gameObject.activeSelf;
        }
    }
}
