/*
 * Runs the Player from Init or from a cheat-seeded stage and checks the start screen. It covers
 * start-up services, the stage label and gold, the guide popup for each stage and whether it gets
 * turned off, tab locks and badges, and an item reused after a retry. Tests that reuse a data
 * folder restart the Player on it to see what was saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>Starting the game and the pre-battle screen: start-up, stage label, gold, item panel, guide popup and upgrade tabs.</summary>
    public class StartTests
    {
        [Fact]
        public void J1_InitStartsServicesAndOpensStageOne()
        {
            var output = PlayerRun.Run("wait 1\nshow\n");
            var screen = Shows.Of(output)[0];
            Assert.Contains("start game", output);
            Assert.Contains("log=A_Total_User_Count", output);
            Assert.Contains("ReciveMessageFromUnity type=4 msg=0", output);
            // No interstitial is shown on the first start; the marker is the one AdRuleTests
            // counts.
            Assert.Equal(0, Shows.Count(output, AdRuleTests.Interstitial));
            Assert.Contains("StartPanel/StageLevelText: 第1关", screen);
            Assert.Contains("GoldViewer/GoldText: 300", screen);
            Assert.Contains("StartView", Shows.Open(screen));
            Assert.Contains("StartButton", Shows.Clickable(screen));
            Assert.Contains("MoreGamesButton", Shows.Clickable(screen));
        }

        [Fact]
        public void J2_GuideAtStage16ThenBadgesOnEveryUpgradeTab()
        {
            var screens = Shows.Of(PlayerRun.FromStage(16, "show\nclick GuideSubmitButton\nshow\n", gold: 5000));
            Assert.Contains("GuidePopup", Shows.Open(screens[0]));
            Assert.Contains("StartPanel/StageLevelText: 第16关", screens[0]);
            Assert.Contains("GoldViewer/GoldText: 5000", screens[0]);
            Assert.DoesNotContain("Badge", screens[0]);
            Assert.DoesNotContain("GuidePopup", Shows.Open(screens[1]));
            // With 5000 gold and the guide closed, each of tabs 1 to 4 is expected to show a
            // badge.
            for (int tab = 1; tab <= 4; tab++) Assert.Contains($"Tab{tab}/Badge: !", screens[1]);
        }

        [Fact]
        public void StarterGoldIsGivenOnceAndOnlyAtStageOne()
        {
            var dir = PlayerRun.NewDataDir();
            Assert.Contains("GoldViewer/GoldText: 300", PlayerRun.Run("wait 1\nshow\n", dataDir: dir));
            // The second run on the same folder still shows 300, not 600, so the starter gold is
            // not added twice.
            Assert.Contains("GoldViewer/GoldText: 300", PlayerRun.Run("wait 1\nshow\n", dataDir: dir));
            // A run seeded at stage 2 with gold 0 gets no starter gold.
            Assert.Contains("GoldViewer/GoldText: 0", PlayerRun.FromStage(2, "show\n"));
        }

        [Theory]
        [InlineData(6, "Guide2", false)]
        [InlineData(16, "Guide4", true)]
        public void GuideShowsItsStagePageAndIsTurnedOffOnlyFromStage16(int stage, string page, bool turnedOff)
        {
            var dir = PlayerRun.NewDataDir();
            var screens = Shows.Of(PlayerRun.FromStage(stage, "show\nclick GuideSubmitButton\nshow\n", gold: 5000, dataDir: dir));
            // Exactly one guide page is printed, the one for the stage: Guide2 at 6, Guide4 at 16.
            Assert.Equal(new[] { "GuidePopup/" + page }, Regex.Matches(screens[0], @"GuidePopup/Guide\d").Select(m => m.Value));
            Assert.DoesNotContain("GuidePopup", Shows.Open(screens[1]));

            // Once the guide is off the start screen shows the badges at once; while it is on, the guide comes back.
            var restart = Shows.Of(PlayerRun.Run("wait 1\nshow\n", dataDir: dir))[0];
            if (turnedOff) Assert.Contains("Tab1/Badge: !", restart);
            else Assert.Contains("GuidePopup", Shows.Open(restart));
        }

        [Theory]
        [InlineData(1, "Skill Dragon Pet Magic")]
        [InlineData(10, "Magic")]
        [InlineData(16, "")]
        public void UpgradeTabsUnlockByStage(int stage, string locked)
        {
            var screen = Shows.Of(PlayerRun.FromStage(stage, "show\n"))[0];
            // The regex takes the lock names in printed order, so locked must list them in that
            // order; at stage 16 none are printed.
            var shown = Regex.Matches(screen, @"/Lock\d: (\w+) locked").Select(m => m.Groups[1].Value);
            Assert.Equal(locked.Split(' ', StringSplitOptions.RemoveEmptyEntries), shown);
        }

        [Fact]
        public void ItemUsedBeforeTheBattleIsUsedAgainAfterAReload()
        {
            // OptionRetryButton reloads the battle; the item used before the first load is
            // expected to act again, so the CloneDragon clone line appears twice.
            var output = PlayerRun.Run("wait 1\nshow\nclick ItemUseButton\nclick OptionButton\nclick OptionRetryButton\nwait 1\nshow\n");
            var screens = Shows.Of(output);
            Assert.Contains("ItemUseButton", Shows.Clickable(screens[0]));
            Assert.DoesNotContain("ItemAdButton", Shows.Clickable(screens[0]));
            Assert.DoesNotContain("ItemPanel", Shows.Open(screens[1]));
            Assert.Equal(2, Shows.Count(output, "CloneDragon(Clone) (Project.Model.Pets.CloneDragon)"));
        }
    }
}
