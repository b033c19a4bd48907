/*
 * The hero's state while casting magic. Entering calls UseMagic with a callback that returns to
 * MoveState. Moves pass the false flag that MoveState uses while attacking. Each update faces the
 * nearest detected enemy, and magic is stopped when the state is left.
 */
using UnityEngine;

namespace Project.Model.HeroStates
{
    public class SkillState : HeroState
    {
        public override void Enter(HeroController controller)
        {
            controller.Hero.UseMagic(() =>
            {
                controller.SetState<MoveState>();
            });
        }
        
        public override void Move(HeroController controller, Vector3 direction)
        {
            controller.Hero.Move(direction, false);
        }
        
        public override void Update(HeroController controller)
        {
            var enemy = controller.Hero.DetectNearEnemy();
            if (enemy)
            {
                // The hero faces along the normalized direction from itself to the enemy.
                controller.Hero.LookAt((enemy.transform.position - controller.Hero.transform.position).normalized);
            }
        }

        public override void Exit(HeroController controller)
        {
            controller.Hero.GetMagic().Stop();
        }
    }
}
