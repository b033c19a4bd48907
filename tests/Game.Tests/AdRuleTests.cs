using System;
using System.Linq;

namespace Game.Tests
{
    /// <summary>
    /// The interstitial rules: the stage ad by AdsChart (google group 1: stages 3 to 100, every 2nd stage, 20 s apart, never
    /// once no-ads is recorded) and the ad on every 3rd retry. An interstitial is the SDK's request type 3 to the device.
    /// </summary>
    [Collection("Engine")]
    public class AdRuleTests
    {
        public const string Interstitial = "ReciveMessageFromUnity type=3 ";

        const string ClearStage = "click StartButton\nwait 6\n";

        [Theory]
        [InlineData(3, 1)]
        [InlineData(4, 0)]
        [InlineData(101, 0)]
        public void StageAdAtStartFollowsTheChartRangeAndStageCount(int stage, int ads)
        {
            var output = PlayerRun.FromStage(stage, "wait 1\n");
            Assert.Equal(ads, Shows.Count(output, Interstitial));
            Assert.Equal(ads, Shows.Count(output, "log=A_Interstitial_Count"));
        }

        [Fact]
        public void StageAdAfterVictoryWaitsInterTimeSinceTheLastOne()
        {
            // Stage 3's ad shows at the start; stage 5 is due by count, within 20 s of it or after.
            var toStage4 = ClearStage + "click ContinueButton\nwait 1\n" + ClearStage;
            var soon = PlayerRun.FromStage(3, toStage4 + "click ContinueButton\nwait 1\nshow\n");
            Assert.Contains("StartPanel/StageLevelText: 第5关", Shows.Of(soon)[0]);
            Assert.Equal(1, Shows.Count(soon, Interstitial));

            var later = PlayerRun.FromStage(3, toStage4 + "wait 20\nclick ContinueButton\nwait 1\nshow\n");
            Assert.Contains("StartPanel/StageLevelText: 第5关", Shows.Of(later)[0]);
            Assert.Equal(2, Shows.Count(later, Interstitial));
        }

        [Fact]
        public void NoStageAdOnceNoAdsIsRecorded()
        {
            var dir = PlayerRun.NewDataDir();
            Assert.Equal(1, Shows.Count(PlayerRun.FromStage(3, "quit\n", dataDir: dir), Interstitial));

            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            UnityEngine.EngineHost.Reset();
            Project.DataModel.NoadsData.SetNoadsPurchased(true);

            var output = PlayerRun.Run("wait 1\nshow\n", dataDir: dir);
            Assert.Contains("StartPanel/StageLevelText: 第3关", output);
            Assert.Equal(0, Shows.Count(output, Interstitial));
        }

        [Fact]
        public void EveryThirdRetryShowsAnInterstitial()
        {
            // Stage 6 (no stage ad by count) is lost within 9 s; each retry reloads it.
            var retry = "click StartButton\nwait 9\nclick RetryButton\nwait 1\nshow\n";
            var output = PlayerRun.FromStage(6, retry + retry + retry);
            var afterEach = Enumerable.Range(1, 3).Select(n => Shows.Count(string.Join("> show\n", output.Split("> show\n").Take(n)), Interstitial));
            Assert.Equal(new[] { 0, 0, 1 }, afterEach);
            Assert.Equal(3, Shows.Count(output, "log=A_Stage_6_Retry"));
        }
    }
}
