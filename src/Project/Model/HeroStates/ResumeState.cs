/*
 * The revival sequence. On entry the hero gets a shield and its magic is force-used while the
 * dragon pivot spins. When the spin ends, the pet is melted, the agent radius is set to 0.5, magic
 * is stopped and control returns to MoveState.
 */
using DG.Tweening;

namespace Project.Model.HeroStates
{
    public class ResumeState : HeroState
    {
        public override void Enter(HeroController controller)
        {
            controller.Hero.UseShield();
            controller.Hero.GetMagic().ForceUse();
            var angle = controller.Hero.GetDragonPivot().rotation.eulerAngles + new UnityEngine.Vector3(0, 90, 0);
            // Incremental loops add another 90 degrees each time, so 5 loops turn 450 degrees in
            // total. Each loop lasts ResumeDuration / 5, for example 1 s when ResumeDuration is 5.
            int loop = 5;
            controller.Hero.GetDragonPivot().DORotate(angle, controller.Hero.ResumeDuration / loop, RotateMode.Fast)
            .SetEase(Ease.Linear)
            .SetLoops(loop, LoopType.Incremental)
            .OnComplete(() =>
            {
                controller.Hero.MeltPet();
                controller.Hero.SetAgentRadius(0.5f);
                controller.Hero.GetMagic().Stop();
                controller.SetState<MoveState>();
            });
        }
    }
}
