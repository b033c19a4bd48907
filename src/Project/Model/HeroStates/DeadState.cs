/*
 * A hero state with no overrides, so every handler keeps the HeroState base behaviour.
 */
namespace Project.Model.HeroStates
{
    public class DeadState : HeroState
    {
    }
}
