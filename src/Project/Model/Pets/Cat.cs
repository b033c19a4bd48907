/*
 * Cat pet that follows the hero and, while it is on screen, hits several enemies in range at once.
 * Init loads its level stats from Chart and creates the timer that is checked against
 * skillCooldown. Each frame the Follow routine chooses between Skill and Attack; Attack uses the
 * targets Follow stored in targetEnemies, while Skill picks its own at random. Both actions return
 * to Follow when they finish, and Idle stops the timer, the movement and the coroutines.
 */
using System.Collections;
using UnityEngine;
using Project.DataModel;
using Project.Util;

namespace Project.Model.Pets
{
    public class Cat : Pet
    {
        [Header("Advenced")]
        [SerializeField] private ParticleSystem attackEffect = null;
        [SerializeField] private ParticleSystem skillEffect = null;
        Enemy[] targetEnemies = null;
        float followSpeed;
        int attackAmount;
        int attackPoint;
        float attackSpeed;
        float attackRange;
        int skillAttackAmount;
        int skillAttackPoint;
        float skillRange;
        float skillCooldown;
        UtilTimer timer;

        /// <summary>
        /// Must run before any state routine, since they read these stats and the timer.
        /// </summary>
        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            attackAmount = Chart.GetPetCatAttackAmount(level);
            attackPoint = Chart.GetPetCatAttackPoint(level);
            attackSpeed = Chart.GetPetCatAttackSpeed(level);
            attackRange = Chart.GetPetCatAttackRange(level);
            skillAttackAmount = Chart.GetPetCatSkillAttackAmount(level);
            skillAttackPoint = Chart.GetPetCatSkillAttackPoint(level);
            skillRange = Chart.GetPetCatSkillRange(level);
            skillCooldown = Chart.GetPetCatSkillCooldown(level);
            timer = UtilTimer.Create();
        }

        #region Input Methods
        public override void InputFollow()
        {
            SetState(StateType.Follow);
        }

        public override void InputFreeze()
        {
            // Freezing parks the cat in Idle; InputMelt resumes Follow.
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
            // Stops every coroutine on this component, including an attack or skill wait that is
            // still in progress.
            StopAllCoroutines();
            yield return null;
        }

        protected override IEnumerator FollowStateRoutine()
        {
            // The timer's reading is compared with skillCooldown below; the skill routine restarts
            // it after each cast.
            timer.StartTimer();
            SetMoveSpeed(followSpeed);
            while (true)
            {
                // 화면 안에서만 사거리 안의 적들을 노린다
                targetEnemies = SelfInScreen() ? DetectByDistance(transform.position, attackRange, attackAmount) : null;
                if (targetEnemies != null)
                {
                    // The skill needs a level above 1 and an elapsed cooldown. With a cooldown of
                    // 5, a reading of 4.2 attacks and a reading of 5.0 casts.
                    if (1 < level && skillCooldown <= timer.GetTime())
                        SetState(StateType.Skill);
                    else
                        SetState(StateType.Attack);
                    // Ends this loop once a new state has been requested.
                    yield break;
                }
                // Moves only when farther than followDistance, to the point followDistance from
                // the hero on the line toward the cat. Hero at the origin, cat at (10,0,0) and
                // followDistance 3 give a target of (3,0,0).
                if (followDistance < Vector3.Distance(transform.position, hero.transform.position))
                {
                    Vector3 direction = (transform.position - hero.transform.position).normalized;
                    MoveTo(hero.transform.position + direction * followDistance);
                }
                yield return null;
            }
        }

        protected override IEnumerator AttackStateRoutine()
        {
            Stand(transform.position);
            // Relies on Follow having left a non-null targetEnemies; the first entry decides which
            // way the cat faces.
            LookAt(targetEnemies[0].transform.position);
            foreach (Enemy enemy in targetEnemies)
            {
                enemy.ApplyAttack(attackPoint);
            }
            targetEnemies = null;
            // Stopping before Play restarts the particles from the beginning, even if the last
            // burst is still playing.
            attackEffect.Stop(true);
            attackEffect.Play(true);
            PlayAnimation("Attack", 2f);
            // attackSpeed acts as an extra delay, so larger values attack more slowly: 0.8 allows
            // at most one attack per second.
            yield return new WaitForSeconds(0.2f + attackSpeed);
            SetState(StateType.Follow);
        }

        protected override IEnumerator SkillStateRoutine()
        {
            Stand(transform.position);
            PlayAnimation("Skill_Attack", 1f);
            yield return new WaitForSeconds(0.2f);
            // 스킬 범위 안의 적을 무작위로 공격
            Enemy[] enemies = DetectByRandom(transform.position, skillRange, skillAttackAmount);
            // DetectByRandom can return null, in which case no damage is dealt but the effect
            // still plays.
            if (enemies != null)
            {
                foreach (Enemy enemy in enemies)
                {
                    enemy.ApplyAttack(skillAttackPoint);
                }
            }
            skillEffect.Stop(true);
            skillEffect.Play(true);
            // The cooldown restarts after every cast, even one that hit nothing.
            timer.RestartTimer();
            yield return new WaitForSeconds(attackSpeed);
            SetState(StateType.Follow);
        }
        #endregion
    }
}
