/*
 * Base hero state with empty virtual hooks. HeroController calls Enter and Exit on switches,
 * Update each frame, and Move and UseSkill on input.
 */
using UnityEngine;

namespace Project.Model
{
    public class HeroState
    {
        public virtual void Enter(HeroController controller)
        {
        }

        public virtual void Exit(HeroController controller)
        {
        }

        public virtual void Update(HeroController controller)
        {
        }

        public virtual void Move(HeroController controller, Vector3 direction)
        {
        }

        public virtual void UseSkill(HeroController controller)
        {
        }
    }
}
