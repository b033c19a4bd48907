/*
 * The victory pose: the hero stands still on entry, and no other handler is overridden.
 */
namespace Project.Model.HeroStates
{
    public class VictoryState : HeroState
    {
        public override void Enter(HeroController controller)
        {
             controller.Hero.Stand();
        }
    }
}
