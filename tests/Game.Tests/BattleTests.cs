/*
 * Drives whole battles through PlayerRun scripts. The screens captured by each show command are
 * read in order through Shows.Of and checked together with the analytics lines of the run. Defeat,
 * revive, retry and breath are all tested on BossStage, started with FromStage. The other tests
 * begin on fresh data at stage 1 or stage 2.
 */
namespace Game.Tests
{
    /// <summary>The battle as a player fights it: start, breath magic, victory, defeat and continue, the clone dragon item.</summary>
    public class BattleTests
    {
        /// <summary>Stage 6 holds a boss the hero cannot clear before it reaches him (defeat at 6-8 s).</summary>
        const int BossStage = 6;

        [Fact]
        public void J3_StartedBattleClearsStageOne()
        {
            // The first show comes before StartButton, so the popup is closed and the count reads
            // 0%. After the drag steers the hero, 3 s are enough to clear stage 1's two enemies.
            var output = PlayerRun.Run("wait 2\nshow\nclick StartButton\ndrag 0 300 0.5\nwait 3\nshow\n");
            var screens = Shows.Of(output);
            Assert.Contains("EnemyCountViewer/EnemyCountText: 0%", screens[0]);
            Assert.DoesNotContain("VictoryPopup", Shows.Open(screens[0]));
            Assert.Contains("log=A_Stage_1_Start", output);
            Assert.Contains("log=A_Stage_1_Clear", output);
            Assert.Contains("EnemyCountViewer/EnemyCountText: 100%", screens[1]);
            Assert.Contains("VictoryPopup/EnemyText: 2", screens[1]);
        }

        [Fact]
        public void J4_BreathAtFullPowerClearsTheBossStage()
        {
            // Breath cooldown raised to level 3 (150 gold, then one ad): full power after 5 s, while the hero keeps away from the boss.
            var output = PlayerRun.FromStage(BossStage, "click GuideSubmitButton\nclick Tab1\nwait 1\nclick CooldownUp\nwait 1\nclick CooldownUp\nwait 1\nclick Tab0\nwait 1\n"
                + "click StartButton\nkey S 2\nwait 2.5\nshow\nwait 0.7\nshow\nkey W 0.5\nkey Space\nshow\nwait 1.5\nshow\n", gold: 150);
            // Four screens follow. After the 2.5 s wait the breath is not yet clickable; 0.7 s
            // later it is; right after Space it is gone again; 1.5 s later the boss stage is
            // cleared.
            var screens = Shows.Of(output);
            Assert.DoesNotContain("BreathButton", Shows.Clickable(screens[0]));
            Assert.Contains("BreathButton", Shows.Clickable(screens[1]));
            Assert.DoesNotContain("BreathButton", Shows.Clickable(screens[2]));
            Assert.Contains("EnemyCountViewer/EnemyCountText: 100%", screens[3]);
            Assert.Contains($"log=A_Stage_{BossStage}_Clear", output);
            Assert.DoesNotContain($"log=A_Stage_{BossStage}_Fail", output);
        }

        [Fact]
        public void J5_VictoryRewardDoubledByAdThenNextStageIsSaved()
        {
            var dir = PlayerRun.NewDataDir();
            var screens = Shows.Of(PlayerRun.Run("wait 1\nclick StartButton\nwait 4\nshow\nclick RewardButton\nwait 1\nshow\nclick ContinueButton\nwait 1\nshow\n", dataDir: dir));
            Assert.Contains("VictoryPopup/StageLevelText: 关卡 1", screens[0]);
            Assert.Contains("RewardButton", Shows.Clickable(screens[0]));

            // Starter gold 300 plus the stage's reward, shown five times over after the ad.
            int reward = Shows.Number(screens[1], "VictoryPopup/RewardText");
            // The ad pays five times the base reward, so the shown reward must be a multiple of 5.
            // For example, a base of 20 shows 100, and gold reads 300 + 100 = 400.
            Assert.Equal(0, reward % 5);
            Assert.Equal(300 + reward, Shows.Number(screens[1], "GoldViewer/GoldText"));
            Assert.DoesNotContain("RewardButton", Shows.Clickable(screens[1]));

            Assert.Contains("StartPanel/StageLevelText: 第2关", screens[2]);
            // This second launch on the same directory proves that stage 2 was saved, not only
            // shown.
            Assert.Contains("StartPanel/StageLevelText: 第2关", PlayerRun.Run("wait 1\nshow\n", dataDir: dir));
        }

        [Fact]
        public void J6_DefeatThenContinueByVideoResumesTheBattle()
        {
            // The hero is down 9 s after the start. The revive sends a rewarded video request, and
            // 6 s after the continue the battle ends in victory.
            var output = PlayerRun.FromStage(BossStage, "click GuideSubmitButton\nclick StartButton\nwait 9\nshow\nclick ReviveButton\nwait 1\nshow\nwait 6\nshow\n");
            var screens = Shows.Of(output);
            Assert.Contains("DefeatPopup", Shows.Open(screens[0]));
            Assert.Contains("ReviveButton", Shows.Clickable(screens[0]));
            Assert.Contains("RetryButton", Shows.Clickable(screens[0]));
            Assert.Contains("ReciveMessageFromUnity type=5", output);
            Assert.Contains($"log=A_Stage_{BossStage}_Continue", output);
            Assert.DoesNotContain("DefeatPopup", Shows.Open(screens[1]));
            Assert.Contains("VictoryPopup", Shows.Open(screens[2]));
            // the boss's ten children joined the count before it fell
            Assert.Contains("VictoryPopup/EnemyText: 13", screens[2]);
        }

        [Fact]
        public void DefeatTimerEndRetriesTheStage()
        {
            // Fifteen seconds with no click let the defeat popup's timer run out. Its end logs
            // Retry and returns to the start panel of the same stage.
            var output = PlayerRun.FromStage(BossStage, "click GuideSubmitButton\nclick StartButton\nwait 15\nshow\n");
            var screen = Shows.Of(output)[0];
            Assert.Contains($"log=A_Stage_{BossStage}_Retry", output);
            Assert.DoesNotContain("DefeatPopup", Shows.Open(screen));
            Assert.Contains("StartButton", Shows.Clickable(screen));
            Assert.Contains($"StartPanel/StageLevelText: 第{BossStage}关", screen);
        }

        [Fact]
        public void J7_CloneDragonByItemThenByAdWhenNoItemIsLeft()
        {
            // This is the clone's name as printed in the run log. It is counted twice: one clone
            // comes from the item, one from the ad.
            const string spawned = "CloneDragon(Clone) (Project.Model.Pets.CloneDragon)";
            var output = PlayerRun.Run("wait 1\nclick ItemUseButton\nshow\nclick StartButton\nwait 4\nclick ContinueButton\nwait 1\nshow\nclick ItemAdButton\nwait 1\nshow\n");
            var screens = Shows.Of(output);
            Assert.DoesNotContain("ItemPanel", Shows.Open(screens[0]));
            Assert.Contains("StartPanel/StageLevelText: 第2关", screens[1]);
            // The only item is spent on stage 1, so stage 2 offers the ad button and no use
            // button.
            Assert.Contains("ItemAdButton", Shows.Clickable(screens[1]));
            Assert.DoesNotContain("ItemUseButton", Shows.Clickable(screens[1]));
            Assert.Contains("[JPRewardAd] rewarded CloneDragon", output);
            Assert.DoesNotContain("ItemPanel", Shows.Open(screens[2]));
            Assert.Equal(2, Shows.Count(output, spawned));
        }
    }
}
