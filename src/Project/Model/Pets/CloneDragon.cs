/*
 * Clone pet that carries a copy of a dragon model and fires a Weapon at the nearest enemy while it
 * keeps following the hero. SetDragon and SetBullet set its look and projectile id, and Init reads
 * the range and fire rate from Chart. The Follow routine aims, shoots and moves within the same
 * frame, and this class overrides no attack or skill routine.
 */
using System.Collections;
using UnityEngine;
using Project.DataModel;

namespace Project.Model.Pets
{
    // 아이템으로 소환되는 히어로 드래곤의 분신
    public class CloneDragon : Pet
    {
        [Header("Advenced")]
        [SerializeField] private Transform dragonPivot = null;
        [SerializeField] private Weapon weapon = null;
        float followSpeed;
        float attackRange;

        public void SetDragon(Model.Dragon dragon)
        {
            // The copy is parented to dragonPivot without keeping its world position, then zeroed
            // so it sits on the pivot.
            Model.Dragon model = Instantiate(dragon, dragonPivot, false);
            model.transform.localPosition = Vector3.zero;
        }

        public void SetBullet(int dragonId)
        {
            weapon.SetId(dragonId);
        }

        public override void Init(Hero hero, float followSpeed)
        {
            this.hero = hero;
            this.followSpeed = followSpeed;
            // Stats arrive as text; float.Parse throws if a value is missing or not numeric.
            attackRange = float.Parse(Chart.FindPetCloneDragonStat(level, "Attack_Range"));
            weapon.SetSpeed(float.Parse(Chart.FindPetCloneDragonStat(level, "Attack_Speed")));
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
            Stand(transform.position);
            // Stops the weapon so an idle clone no longer fires.
            weapon.Stop();
            yield return null;
        }

        protected override IEnumerator FollowStateRoutine()
        {
            SetMoveSpeed(followSpeed);
            while (true)
            {
                // 히어로처럼 움직이면서 가장 가까운 적을 쏜다
                Enemy enemy = DetectNearEnemy();
                // Fires only at an enemy that exists, is within attackRange and passes
                // RayCastEnemy.
                if (enemy && Vector3.Distance(transform.position, enemy.transform.position) <= attackRange
                    && RayCastEnemy(transform.position, enemy.transform.position))
                {
                    Vector3 direction = enemy.transform.position - transform.position;
                    // Dropping y keeps aim and facing horizontal: an enemy 2 units higher still
                    // gives a flat direction.
                    direction.y = 0f;
                    LookAt(transform.position + direction);
                    // Called on every frame that a target qualifies.
                    weapon.Use(direction.normalized);
                }
                // No yield break comes before this, so the clone keeps following while it shoots.
                if (followDistance < Vector3.Distance(transform.position, hero.transform.position))
                {
                    Vector3 direction = (transform.position - hero.transform.position).normalized;
                    MoveTo(hero.transform.position + direction * followDistance);
                }
                yield return null;
            }
        }
        #endregion
    }
}
