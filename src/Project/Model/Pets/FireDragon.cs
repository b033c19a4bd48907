/*
 * A pet that follows the hero and fights enemies through coroutine states entered with SetState.
 * Follow keeps it within followDistance of the hero and switches to Chase as soon as an enemy is
 * detected on screen. Chase runs at double speed toward the target. In range it picks Attack, or
 * Skill at levels above 1 once the timer has passed skillCooldown. Attack lands one hit, while
 * Skill breathes fire for skillDuration. Both clear the target and return to Chase, which falls
 * back to Follow when no target is left.
 */
using System.Collections;
using UnityEngine;
using Project.Model.Magics;
using Project.Util;
using Project.DataModel;

namespace Project.Model.Pets
{
    public class FireDragon : Pet
    {
        [Header("Advenced")]
        [SerializeField] private ParticleSystem attackEffect = null;
        [SerializeField] private Breath skill = null;
        /// <summary>
        /// Shared between states: Follow sets it, Chase reads it, and Attack and Skill clear it.
        /// After each action, Chase therefore drops back to Follow, which detects a target again.
        /// </summary>
        Enemy targetEnemy = null;
        float followSpeed;
        int attackPoint;
        float attackSpeed;
        float skillRange;
        float skillCooldown;
        float skillDuration;
        /// <summary>
        /// Compared with skillCooldown in Chase. Idle stops it, Follow starts it, and it restarts
        /// after each skill.
        /// </summary>
        UtilTimer timer;

        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            attackPoint = Chart.GetPetFireDragonAttackPoint(level);
            attackSpeed = Chart.GetPetFireDragonAttackSpeed(level);
            skillRange = Chart.GetPetFireDragonSkillRange(level);
            // The skill's scale follows skillRange, with 30 as the range for unit scale: a range
            // of 15 gives a scale of 0.5.
            skill.transform.localScale = Vector3.one * skillRange / 30f;
            skillCooldown = Chart.GetPetFireDragonSkillCooldown(level);
            skill.SetAttackPoint(Chart.GetPetFireDragonSkillAttackPoint(level));
            skillDuration = Chart.GetPetFireDragonSkillDuration(level);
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
            // StopAllCoroutines ends any running skill, so skill.Stop is needed to end a breath
            // interrupted mid-cast.
            timer.StopTimer();
            Stand(transform.position);
            StopAllCoroutines();
            skill.Stop();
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
                // The pet moves only when farther than followDistance, heading to the point
                // followDistance from the hero on the pet's side. With followDistance 3 and the
                // pet 10 units east of the hero, the target is 3 units east of the hero.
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
                // Reach grows with the enemy's X scale but never drops below 3.5: scale 0.5 gives
                // 3.5, scale 2 gives 4.5.
                float range = Mathf.Max(targetEnemy.transform.localScale.x + 2.5f, 3.5f);
                if (distance < range)
                {
                    // Level 1 never uses the skill. Above level 1, a timer reading below
                    // skillCooldown means the skill is still cooling down.
                    if (level == 1)
                    {
                        SetState(StateType.Attack);
                    }
                    else if (1 < level)
                    {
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
                // Leaves attackSpeed plus 0.2 s before chasing again, so attackSpeed 1 gives at
                // least 1.2 s between hits.
                yield return new WaitForSeconds(0.2f + attackSpeed);
            }
            SetState(StateType.Chase);
        }

        protected override IEnumerator SkillStateRoutine()
        {
            if (targetEnemy)
            {
                Stand(transform.position);
                // Waits for the whole skill, including its closing 0.3 s, before the attackSpeed
                // pause.
                yield return StartCoroutine(SkillAttackRoutine(targetEnemy));
                targetEnemy = null;
                yield return new WaitForSeconds(attackSpeed);
            }
            // Restarting the timer makes the cooldown count from the end of the skill. The restart
            // also happens when the target was already gone.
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
            // restarts it if it is still playing.
            Vector3 position = Vector3.Lerp(this.transform.position, enemy.transform.position, 0.5f) + Vector3.up;
            attackEffect.transform.position = position;
            attackEffect.Stop(true);
            attackEffect.Play(true);
            PlayAnimation("Attack", 2f);
        }

        private IEnumerator SkillAttackRoutine(Enemy enemy)
        {
            this.transform.LookAt(enemy.transform.position);
            PlayAnimation("Skill_Attack", 2f, 0);
            yield return new WaitForSeconds(0.2f);
            PlayAnimation("Skill_Attack", 2f, 0.3f, true);
            // Animation speed 0 holds the Skill_Attack pose during the breath, and it is set back
            // to 1 afterwards.
            SetAnimationSpeed(0f);
            skill.Play();
            float duration = skillDuration;
            while (0 < duration)
            {
                duration -= Time.deltaTime;
                // Each frame the pet turns to the first enemy in the manager's list within
                // skillRange, which is not necessarily the nearest. Damage comes from the Breath's
                // MagicBullet, not from this loop.
                enemy = EnemyManager.GetEnemies().Find(x => Vector3.Distance(transform.position, x.transform.position) <= skillRange);
                if (enemy)
                {
                    this.transform.LookAt(enemy.transform.position);
                }
                yield return null;
            }
            skill.Stop();
            SetAnimationSpeed(1f);
            yield return new WaitForSeconds(0.3f);
        }
        #endregion
    }
}
