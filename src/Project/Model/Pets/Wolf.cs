/*
 * A pet that follows the hero and fights enemies through coroutine states entered with SetState.
 * Follow keeps it within followDistance and switches to Chase when an enemy is detected on screen.
 * Chase runs at double speed toward the target. In range it picks Attack, or Skill at levels above
 * 1 once the timer has passed skillCooldown. Skill is an instant area hit: after 0.2 s, every
 * enemy within skillRange takes skillAttackPoint. Attack and Skill both clear the target and
 * return to Chase, which falls back to Follow without one.
 */
using System.Collections;
using UnityEngine;
using Project.DataModel;
using Project.Util;

namespace Project.Model.Pets
{
    public class Wolf : Pet
    {
        [Header("Advenced")]
        [SerializeField] private ParticleSystem attackEffect = null;
        [SerializeField] private Transform skillPivot = null;
        [SerializeField] private ParticleSystem skillEffect = null;
        /// <summary>
        /// Set in Follow, read in Chase and cleared after each action. Because of this, every
        /// action is followed by a fresh detection in Follow.
        /// </summary>
        Enemy targetEnemy = null;
        float followSpeed;
        int attackPoint;
        float attackSpeed;
        float skillRange;
        float skillCooldown;
        int skillAttackPoint;
        /// <summary>
        /// Measures time against skillCooldown. Idle stops it, Follow starts it, and it restarts
        /// after each skill.
        /// </summary>
        UtilTimer timer;

        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            attackPoint = Chart.GetPetWolfAttackPoint(level);
            attackSpeed = Chart.GetPetWolfAttackSpeed(level);
            skillRange = Chart.GetPetWolfSkillRange(level);
            skillCooldown = Chart.GetPetWolfSkillCooldown(level);
            skillAttackPoint = Chart.GetPetWolfSkillAttackPoint(level);
            timer = UtilTimer.Create();
        }

        #region Input Methods
        public override void InputFollow()
        {
            SetState(StateType.Follow);
        }

        public override void InputFreeze()
        {
            SetState(StateType.Idle);
        }

        public override void InputMelt()
        {
            SetState(StateType.Follow);
        }
        #endregion

        #region State Routines

        protected override IEnumerator IdleStateRoutine()
        {
            timer.StopTimer();
            Stand(transform.position);
            // Stopping all coroutines ends whatever state routine or skill is running, and the
            // stopped timer holds the cooldown.
            StopAllCoroutines();
            yield return null;
        }

        protected override IEnumerator FollowStateRoutine()
        {
            timer.StartTimer();
            SetMoveSpeed(followSpeed);
            while (true)
            {
                targetEnemy = DetectInScreen();
                if (targetEnemy)
                {
                    SetState(StateType.Chase);
                    yield break;
                }
                // The pet moves only when farther than followDistance, heading to the point that
                // far from the hero along the line to the pet. It stays put when already close
                // enough.
                if (followDistance < Vector3.Distance(transform.position, hero.transform.position))
                {
                    Vector3 direction = (transform.position - hero.transform.position).normalized;
                    Vector3 followPos = hero.transform.position + direction * followDistance;
                    MoveTo(followPos);
                }
                yield return null;
            }
        }

        protected override IEnumerator ChaseStateRoutine()
        {
            SetMoveSpeed(followSpeed * 2);
            while (true)
            {
                if (!targetEnemy)
                    break;
                MoveTo(targetEnemy.transform.position);
                float distance = Vector3.Distance(transform.position, targetEnemy.transform.position);
                // Reach is the enemy's X scale plus 2.5, but at least 3.5. For example, scale 1
                // gives 3.5 and scale 3 gives 5.5.
                float range = Mathf.Max(targetEnemy.transform.localScale.x + 2.5f, 3.5f);
                if (distance < range)
                {
                    if (level == 1)
                    {
                        SetState(StateType.Attack);
                    }
                    else if (1 < level)
                    {
                        // Below skillCooldown the skill is still cooling down, so the pet attacks
                        // normally instead. Level 1 always attacks.
                        if (timer.GetTime() < skillCooldown)
                            SetState(StateType.Attack);
                        else
                            SetState(StateType.Skill);
                    }
                    yield break;
                }
                yield return null;
            }
            SetState(StateType.Follow);
        }

        protected override IEnumerator AttackStateRoutine()
        {
            if (targetEnemy)
            {
                Stand(transform.position);
                Attack(targetEnemy);
                targetEnemy = null;
                // Waits 0.2 s plus attackSpeed, so attackSpeed 0.5 leaves at least 0.7 s before
                // the next hit.
                yield return new WaitForSeconds(0.2f + attackSpeed);
            }
            SetState(StateType.Chase);
        }

        protected override IEnumerator SkillStateRoutine()
        {
            if (targetEnemy)
            {
                Stand(transform.position);
                // Waits for the full skill routine, including its closing 0.3 s.
                yield return StartCoroutine(SkillAttackRoutine(targetEnemy));
                targetEnemy = null;
                yield return new WaitForSeconds(attackSpeed);
            }
            // The cooldown counts from the end of this state, even when the target was already
            // gone.
            timer.StopTimer();
            timer.StartTimer();
            SetState(StateType.Chase);
        }
        #endregion

        #region State Actions

        private void Attack(Enemy enemy)
        {
            this.transform.LookAt(enemy.transform.position);
            enemy.ApplyAttack(attackPoint);
            // The effect is placed halfway between pet and enemy, one unit up. Stopping it first
            // lets it restart on rapid hits.
            Vector3 position = Vector3.Lerp(this.transform.position, enemy.transform.position, 0.5f) + Vector3.up;
            attackEffect.transform.position = position;
            attackEffect.Stop(true);
            attackEffect.Play(true);
            PlayAnimation("Attack", 2f);
        }

        private IEnumerator SkillAttackRoutine(Enemy enemy)
        {
            this.transform.LookAt(enemy.transform.position);
            PlayAnimation("Skill_Attack", 1f);
            yield return new WaitForSeconds(0.2f);
            // The pivot is stretched on X and Z by skillRange with Y kept at 1, so the effect
            // grows with the hit radius.
            skillPivot.localScale = new Vector3(skillRange, 1, skillRange);
            skillEffect.Stop(true);
            skillEffect.Play(true);
            // Iterates over a ToArray copy, so enemies killed by ApplyAttack can't alter the
            // collection being looped. Null entries are skipped.
            foreach (var target in EnemyManager.GetEnemies().ToArray())
            {
                if (target != null)
                {
                    // The radius is measured from the wolf's position at the moment of the hit,
                    // not from the original target.
                    if (Vector3.Distance(target.transform.position, transform.position) <= skillRange)
                    {
                        target.ApplyAttack(skillAttackPoint);
                    }
                }
            }
            // A short recovery, after which SkillStateRoutine waits attackSpeed and restarts the
            // cooldown.
            yield return new WaitForSeconds(0.3f);
        }
        #endregion
    }
}
