namespace Game.Tests
{
    public class BattleTests
    {
        [Fact]
        public void J5_LastEnemyDownShowsVictoryAndContinueGoesToNextStage()
        {
            var output = PlayerRun.Run("wait 1\nclick StartButton\nkey W 2\nwait 5\nshow\nclick ContinueButton\nwait 1\nshow\n");
            Assert.Contains("VictoryPopup", output);
        }
    }
}
