/*
 * Baby dragon pet that follows the hero and attacks the enemies in range that are not blocked.
 * Past level 1, once the cooldown timer allows, it casts an area skill around the nearest enemy
 * instead. Init loads its stats from Chart and creates the cooldown timer. Follow picks targets
 * each frame and requests Attack or Skill, both of which return to Follow after a wait. Idle stops
 * the timer, the movement, all coroutines on the component and the skill effect.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Project.DataModel;
using Project.Util;

namespace Project.Model.Pets
{
    // 아기 드래곤
    public class Dragon : Pet
    {
        [Header("Advenced")]
        [SerializeField] private ParticleSystem attackEffect = null;
        [SerializeField] private ParticleSystem skillEffect = null;
        /// <summary>
        /// Filled by Follow and consumed by Attack.
        /// </summary>
        Enemy[] targetEnemies = null;
        float followSpeed;
        float attackRange;
        int attackAmount;
        int attackPoint;
        float attackSpeed;
        int skillAttackPoint;
        float skillRange;
        float skillCooldown;
        UtilTimer timer;

        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            attackRange = Chart.GetPetDragonAttackRange(level);
            attackAmount = Chart.GetPetDragonAttackAmount(level);
            attackPoint = Chart.GetPetDragonAttackPoint(level);
            attackSpeed = Chart.GetPetDragonAttackSpeed(level);
            skillAttackPoint = Chart.GetPetDragonSkillAttackPoint(level);
            skillRange = Chart.GetPetDragonSkillRange(level);
            skillCooldown = Chart.GetPetDragonSkillCooldown(level);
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
            skillEffect.Stop(true);
            yield return null;
        }

        protected override IEnumerator FollowStateRoutine()
        {
            timer.StartTimer();
            SetMoveSpeed(followSpeed);
            while (true)
            {
                // 벽에 가리지 않은 적만 쏜다
                Enemy[] enemies = DetectByDistance(transform.position, attackRange, attackAmount);
                // The filter yields null when nothing is in range and an empty array when every
                // candidate is blocked, so both cases are checked below. For example, three
                // enemies in range with one behind a wall leave two targets.
                targetEnemies = enemies?.Where(x => RayCastEnemy(transform.position, x.transform.position)).ToArray();
                if (targetEnemies != null && targetEnemies.Length != 0)
                {
                    // Same skill rule as the cat; the Skill routine ignores targetEnemies and
                    // looks for its own nearest enemy.
                    if (1 < level && skillCooldown <= timer.GetTime())
                        SetState(StateType.Skill);
                    else
                        SetState(StateType.Attack);
                    yield break;
                }
                // Follows the hero only when farther than followDistance, stopping followDistance
                // short on the hero-to-dragon line.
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
            LookAt(targetEnemies[0].transform.position);
            foreach (Enemy enemy in targetEnemies)
            {
                enemy.ApplyAttack(attackPoint);
            }
            // The effect is placed one unit above the first target; this reads targetEnemies
            // before it is cleared below.
            attackEffect.transform.position = targetEnemies[0].transform.position + Vector3.up;
            attackEffect.Stop(true);
            attackEffect.Play(true);
            targetEnemies = null;
            PlayAnimation("Attack", 2f);
            yield return new WaitForSeconds(0.2f + attackSpeed);
            SetState(StateType.Follow);
        }

        protected override IEnumerator SkillStateRoutine()
        {
            // 가장 가까운 적 주변을 불바다로
            Enemy target = DetectNearEnemy();
            Stand(transform.position);
            // If no enemy is found, neither the effect nor the damage happens, but the timer still
            // restarts and the cooldown is spent.
            if (target)
            {
                // The center is captured before the 0.2-second wait, so the blast lands where the
                // target stood, not where it moves to.
                Vector3 center = target.transform.position;
                LookAt(center);
                PlayAnimation("Skill_Attack", 1f);
                yield return new WaitForSeconds(0.2f);
                skillEffect.transform.position = center;
                // Scales the effect uniformly by skillRange, so the visual grows with the damage
                // radius.
                skillEffect.transform.localScale = Vector3.one * skillRange;
                skillEffect.Stop(true);
                skillEffect.Play(true);
                // Using the enemy count as the limit places no cap on how many enemies within
                // skillRange of the center are hit.
                Enemy[] enemies = DetectByDistance(center, skillRange, EnemyManager.GetCount());
                if (enemies != null)
                {
                    foreach (Enemy enemy in enemies)
                    {
                        enemy.ApplyAttack(skillAttackPoint);
                    }
                }
            }
            timer.RestartTimer();
            yield return new WaitForSeconds(attackSpeed);
            SetState(StateType.Follow);
        }
        #endregion
    }
}
