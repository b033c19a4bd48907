/*
 * Drives the Upgrade scene from the start screen's tabs: Tab1 opens the weapon panel, Tab2 the
 * dragons, Tab3 the pets and Tab4 the magics, and Tab0 goes back. Dragons and magics are bought
 * with gold, with a count of ads or by reaching a stage. The tests check costs, locks, which item
 * is in use and the gold left. Each test seeds the stage and gold through FromStage and reads the
 * screens printed by show.
 */
using System.Linq;

namespace Game.Tests
{
    /// <summary>The Upgrade scene as a player reaches it from GamePlay's tabs: skills, dragons, magics, tabs and the reward.</summary>
    public class UpgradeTests
    {
        [Fact]
        public void J9_WeaponUpgradedByGoldThenByAdReachesMax()
        {
            // The 120 gold pays the first upgrade and the second comes by ad, leaving 20 gold at
            // MAX, so the gold step cost 100.
            var output = PlayerRun.FromStage(12, "click Tab1\nwait 1\nshow\nclick WeaponUp\nwait 0.5\nclick WeaponUp\nwait 1\nshow\n", gold: 120);
            var shown = Shows.Of(output);
            Assert.Contains("WeaponPanel/WeaponLevel: 1/3", shown[0]);
            Assert.Contains("WeaponPanel/WeaponBadge: !", shown[0]);
            Assert.Contains("log=A_Skill_Fire_2_Up_Count", output);
            Assert.Contains("log=A_Skill_Fire_3_Up_Count", output);
            Assert.Contains("WeaponPanel/WeaponLevel: MAX", shown[1]);
            Assert.Contains("GoldViewer/Gold: 20", shown[1]);
            Assert.DoesNotContain("WeaponUp", Shows.Clickable(shown[1]));
        }

        [Fact]
        public void NotEnoughGoldForASkillGivesTheToastAndBuysNothing()
        {
            // With 0 seeded gold, the first WeaponUp shows the toast and leaves both level and
            // gold unchanged.
            var shown = Shows.Of(PlayerRun.FromStage(12, "click Tab1\nwait 1\nclick WeaponUp\nshow\n"))[0];
            Assert.Contains("Tips/Text: 金币不够~", shown);
            Assert.Contains("WeaponPanel/WeaponLevel: 1/3", shown);
            Assert.DoesNotContain("WeaponBadge", shown);
            Assert.Contains("GoldViewer/Gold: 0", shown);
        }

        [Fact]
        public void J10_DragonBoughtByGoldIsPutInUse()
        {
            // Dragon_1 is picked, bought for 200 of the 5000, then clicked again to put it in use.
            var shown = Shows.Of(PlayerRun.FromStage(20, "click Tab2\nwait 1\nclick Dragon_1\nclick BuyGold\nwait 1\nclick Dragon_1\nshow\n", gold: 5000))[0];
            Assert.Contains("GoldViewer/Gold: 4800", shown);
            Assert.Contains("Dragon_1/Check: in use", shown);
            Assert.DoesNotContain("Dragon_1/Lock", shown);
            Assert.DoesNotContain("Dragon_0/Check", shown);
        }

        [Fact]
        public void DragonByAdsTakesEveryAdOfItsCountThenBuys()
        {
            var output = PlayerRun.FromStage(20, "click Tab2\nwait 1\nclick Dragon_2\nclick BuyAd\nwait 1\nshow\nclick BuyAd\nwait 1\nshow\nclick BuyAd\nwait 1\nshow\n");
            var shown = Shows.Of(output);
            Assert.Contains("BuyAd/Text: 1/2", shown[0]);
            Assert.Contains("Dragon_2/Lock: locked", shown[0]);
            Assert.Contains("BuyAd/Text: 2/2", shown[1]);
            Assert.Contains("Dragon_2/Lock: locked", shown[1]);
            Assert.Contains("Dragon_2/Check: in use", shown[2]);
            Assert.DoesNotContain("Dragon_2/Lock", shown[2]);
            // Three BuyAd clicks are expected to reward only twice: the third, with 2/2 already
            // counted, buys the dragon.
            Assert.Equal(2, output.Split("[JPRewardAd] rewarded Dragon").Length - 1);
        }

        [Fact]
        public void DragonCostsNotMetKeepItLocked()
        {
            // Dragon_1 costs 200 gold, Dragon_15 stage 25, Dragon_3 stage 5.
            var output = PlayerRun.FromStage(20, "click Tab2\nwait 1\nclick Dragon_1\nclick BuyGold\nwait 0.5\nclick Dragon_15\nshow\nclick BuyStage\nwait 0.5\nclick Dragon_3\nclick BuyStage\nwait 0.5\nshow\n", gold: 100);
            var shown = Shows.Of(output);
            // Only Dragon_3 is bought: the gold click leaves the 100 untouched, and the stage
            // click on Dragon_15 fails at 20 of 25.
            Assert.Contains("BuyStage/StageText: 关卡 20/25", shown[0]);
            Assert.Contains("GoldViewer/Gold: 100", shown[1]);
            Assert.Contains("Dragon_1/Lock: locked", shown[1]);
            Assert.Contains("Dragon_15/Lock: locked", shown[1]);
            Assert.Contains("Dragon_3/Check: in use", shown[1]);
        }

        [Fact]
        public void OnlyAnOwnedDragonCanBePutInUse()
        {
            var commands = "click Tab2\nwait 1\nclick Dragon_1\nclick BuyGold\nwait 0.5\nclick Dragon_0\nclick Dragon_4\nshow\nclick Tab0\nwait 0.5\nclick Tab2\nwait 1\nshow\n";
            var shown = Shows.Of(PlayerRun.FromStage(20, commands, gold: 5000));
            // Picking unowned Dragon_4 selects it and shows its 400 gold price but keeps Dragon_0
            // in use; the Tab0 and Tab2 round trip confirms nothing switched.
            Assert.Contains("Dragon_4/Select: selected", shown[0]);
            Assert.Contains("Dragon_4/Lock: locked", shown[0]);
            Assert.Contains("BuyGold/Text: 400", shown[0]);
            Assert.Contains("Dragon_0/Check: in use", shown[0]);
            Assert.Contains("Dragon_0/Check: in use", shown[1]);
            Assert.DoesNotContain("Dragon_4/Check", shown[1]);
        }

        [Fact]
        public void J12_MagicBoughtByGoldAndByStageAndPickedBack()
        {
            var commands = "click Tab4\nwait 1\nclick Magic_1\nclick BuyGold\nwait 0.2\nclick Magic_3\nclick BuyStage\nwait 1\nshow\nclick Magic_1\nclick Magic_4\nshow\n";
            var output = PlayerRun.FromStage(24, commands, gold: 5000);
            var shown = Shows.Of(output);
            Assert.Contains("log=A_Stage_24_Magic_1_Coin", output);
            // 5000 less Magic_1's 300 gives 4700; Magic_3 is bought by stage at 24 and put in use.
            Assert.Contains("GoldViewer/Gold: 4700", shown[0]);
            Assert.DoesNotContain("Magic_1/Lock", shown[0]);
            Assert.Contains("Magic_3/Check: in use", shown[0]);
            // Clicking owned Magic_1 puts it back in use, while unowned Magic_4 stays locked at a
            // price of 600.
            Assert.Contains("Magic_1/Check: in use", shown[1]);
            Assert.Contains("Magic_4/Lock: locked", shown[1]);
            Assert.Contains("BuyGold/Text: 600", shown[1]);
        }

        [Fact]
        public void MagicsAllOwnedHideTheRewardAndCanStillBePicked()
        {
            var commands = "click Tab4\nwait 1\nclick Magic_1\nclick BuyGold\nclick Magic_2\nclick BuyAd\nwait 1\nclick BuyAd\nwait 1\nclick BuyAd\n"
                + "click Magic_3\nclick BuyStage\nclick Magic_4\nclick BuyGold\nclick Tab0\nwait 1\nclick Tab4\nwait 1\nshow\nclick Magic_1\nshow\n";
            // The 900 gold covers Magic_1's 300 and Magic_4's 600 exactly; Magic_2 takes three
            // BuyAd clicks.
            var shown = Shows.Of(PlayerRun.FromStage(24, commands, gold: 900));
            Assert.Contains("Magic_4/Check: in use", shown[0]);
            Assert.DoesNotContain("RewardButton", Shows.Clickable(shown[0]));
            Assert.Contains("Magic_1/Check: in use", shown[1]);
        }

        [Fact]
        public void MagicStageNotReachedKeepsItLocked()
        {
            var shown = Shows.Of(PlayerRun.FromStage(16, "click Tab4\nwait 1\nclick Magic_3\nclick BuyStage\nwait 0.5\nshow\n"))[0];
            // At stage 16, Magic_3's requirement of 20 is not met, so Magic_0 stays in use.
            Assert.Contains("BuyStage/StageText: 关卡 16/20", shown);
            Assert.Contains("Magic_3/Lock: locked", shown);
            Assert.Contains("Magic_0/Check: in use", shown);
        }

        [Fact]
        public void J13_TabsSwitchPanelsRewardAddsGoldAndTab0GoesBack()
        {
            var shown = Shows.Of(PlayerRun.FromStage(9, "click Tab1\nwait 1\nclick RewardButton\nwait 1\nshow\nclick Tab3\nwait 0.5\nshow\nclick Tab0\nwait 0.5\nshow\n", 300));
            // The reward adds 500 to the seeded 300. Tab3 swaps the weapon panel for the pet panel
            // and hides the reward, and Tab0 returns to the start screen with the 800 kept.
            Assert.Contains("GoldViewer/Gold: 800", shown[0]);
            Assert.Contains("WeaponPanel", Shows.Open(shown[0]));
            Assert.Contains("PetPanel", Shows.Open(shown[1]));
            Assert.DoesNotContain("WeaponPanel", Shows.Open(shown[1]));
            Assert.DoesNotContain("RewardButton", Shows.Clickable(shown[1]));
            Assert.Contains("StartPanel/StageLevelText: 第9关", shown[2]);
            Assert.Contains("GoldViewer/GoldText: 800", shown[2]);
        }
    }

    /// <summary>Reads the Player's output: the screens printed by each show, their open panels and clickable names.</summary>
}
