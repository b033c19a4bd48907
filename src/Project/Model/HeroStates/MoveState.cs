/*
 * The hero's normal state. Each update charges magic power and attacks. Move passes false for its
 * flag while the last Attack call returned true. A skill request switches to SkillState only once
 * power equals exactly 1.
 */
using UnityEngine;

namespace Project.Model.HeroStates
{
    public class MoveState : HeroState
    {
        /// <summary>
        /// Holds the result of the latest Attack in Update, which the next Move reads.
        /// </summary>
        bool isAttacking;

        public override void Update(HeroController controller)
        {
            controller.Hero.GetMagic().ChargePower();
            isAttacking = controller.Hero.Attack();
        }

        public override void Move(HeroController controller, Vector3 direction)
        {
            controller.Hero.Move(direction, !isAttacking);
        }

        public override void UseSkill(HeroController controller)
        {
            Magic magic = controller.Hero.GetMagic();
            if (magic.Power == 1)
            {
                controller.SetState<SkillState>();
            }
        }
    }
}
