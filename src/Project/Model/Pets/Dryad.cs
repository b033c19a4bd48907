/*
 * Dryad pet that follows the hero and strikes the nearest unblocked enemy in range, one at a time.
 * Past level 1, when it is on screen and the cooldown has elapsed, its skill freezes a random set
 * of nearby enemies. Init parses its stats from the Chart text values and creates the cooldown
 * timer. Follow checks the skill first, then the single attack, and passes targets through
 * skillEnemies and targetEnemy. Each action returns to Follow, and Idle stops the timer, the
 * movement and all coroutines.
 */
using System.Collections;
using UnityEngine;
using Project.DataModel;
using Project.Util;

namespace Project.Model.Pets
{
    public class Dryad : Pet
    {
        [Header("Advenced")]
        [SerializeField] private ParticleSystem attackEffect = null;
        [SerializeField] private ParticleSystem skillEffect = null;
        Enemy targetEnemy = null;
        Enemy[] skillEnemies = null;
        float followSpeed;
        int attackPoint;
        float attackSpeed;
        float attackRange;
        int skillAmount;
        float skillRange;
        float skillDuration;
        float skillCooldown;
        UtilTimer timer;

        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            // int.Parse and float.Parse throw if a chart value is missing or malformed.
            attackPoint = int.Parse(Chart.FindPetDryadStat(level, "Attack_Point"));
            attackSpeed = float.Parse(Chart.FindPetDryadStat(level, "Attack_Speed"));
            attackRange = float.Parse(Chart.FindPetDryadStat(level, "Attack_Range"));
            skillAmount = int.Parse(Chart.FindPetDryadStat(level, "Skill_Amount"));
            skillRange = float.Parse(Chart.FindPetDryadStat(level, "Skill_Range"));
            skillDuration = float.Parse(Chart.FindPetDryadStat(level, "Skill_Duration"));
            skillCooldown = float.Parse(Chart.FindPetDryadStat(level, "Skill_Cooldown"));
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
            StopAllCoroutines();
            yield return null;
        }

        protected override IEnumerator FollowStateRoutine()
        {
            timer.StartTimer();
            SetMoveSpeed(followSpeed);
            while (true)
            {
                // 덩굴로 주변의 적을 묶는다
                skillEnemies = 1 < level && skillCooldown <= timer.GetTime() && SelfInScreen() ? DetectByRandom(transform.position, skillRange, skillAmount) : null;
                if (skillEnemies != null)
                {
                    SetState(StateType.Skill);
                    yield break;
                }
                // Reached only on frames where the skill was not chosen.
                targetEnemy = DetectNearEnemy();
                // Requires the nearest enemy to be within attackRange and to pass RayCastEnemy; a
                // nearer but blocked enemy stops the attack even if another is in clear view.
                if (targetEnemy && Vector3.Distance(transform.position, targetEnemy.transform.position) <= attackRange
                    && RayCastEnemy(transform.position, targetEnemy.transform.position))
                {
                    SetState(StateType.Attack);
                    yield break;
                }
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
            LookAt(targetEnemy.transform.position);
            targetEnemy.ApplyAttack(attackPoint);
            // The hit effect is placed one unit above the struck enemy.
            attackEffect.transform.position = targetEnemy.transform.position + Vector3.up;
            attackEffect.Stop(true);
            attackEffect.Play(true);
            targetEnemy = null;
            PlayAnimation("Attack", 2f);
            // Waits 0.2 seconds plus attackSpeed, so attackSpeed 0.8 allows at most one attack per
            // second.
            yield return new WaitForSeconds(0.2f + attackSpeed);
            SetState(StateType.Follow);
        }

        protected override IEnumerator SkillStateRoutine()
        {
            Stand(transform.position);
            PlayAnimation("Skill_Attack", 1f);
            // Only the scale changes; the skill effect is not moved, unlike the attack effect.
            skillEffect.transform.localScale = Vector3.one * skillRange;
            skillEffect.Stop(true);
            skillEffect.Play(true);
            foreach (Enemy enemy in skillEnemies)
            {
                // The skill deals no damage; it only freezes each chosen enemy for skillDuration
                // seconds.
                enemy.Freeze(skillDuration);
            }
            skillEnemies = null;
            // The cooldown is counted from the end of the cast.
            timer.RestartTimer();
            yield return new WaitForSeconds(attackSpeed);
            SetState(StateType.Follow);
        }
        #endregion
    }
}
