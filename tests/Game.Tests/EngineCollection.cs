namespace Game.Tests
{
    /// <summary>Tests that drive the engine stand-in in this process share its static state, so they run one at a time.</summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection { }
}
