/*
 * Each test plays on its own data directory through PlayerRun.FromStage, then launches the Cheat
 * scene on that same directory and reads the Init scene's first screen. Stage 1 and 300 gold are
 * the values left after a wipe; the stage and gold seeded by FromStage are the values a skip must
 * keep.
 */
namespace Game.Tests
{
    /// <summary>The Cheat scene: start seeds saves after wiping them, delete wipes, skip goes to Init as saved.</summary>
    public class CheatTests
    {
        [Fact]
        public void J17_DeleteWipesSavedProgress()
        {
            var dataDir = PlayerRun.NewDataDir();
            PlayerRun.FromStage(12, "", gold: 120, dataDir: dataDir);
            var shown = Shows.Of(PlayerRun.Run("click DeleteDataButton\nclick SkipButton\nwait 1\nshow\n", "Cheat", dataDir))[0];
            Assert.Contains("StartPanel/StageLevelText: 第1关", shown);
            Assert.Contains("GoldViewer/GoldText: 300", shown);
        }

        [Fact]
        public void SkipKeepsSavedProgress()
        {
            var dataDir = PlayerRun.NewDataDir();
            PlayerRun.FromStage(12, "", gold: 120, dataDir: dataDir);
            var shown = Shows.Of(PlayerRun.Run("click SkipButton\nwait 1\nshow\n", "Cheat", dataDir))[0];
            Assert.Contains("StartPanel/StageLevelText: 第12关", shown);
            Assert.Contains("GoldViewer/GoldText: 120", shown);
        }

        [Fact]
        public void StartReplacesSavesWithTheSeededStageGoldAndPets()
        {
            var dataDir = PlayerRun.NewDataDir();
            // This first run owns a pet through PetAd. The Cheat start must then remove it, which
            // is checked as no Wolf owned, while Pet2InputField seeds the Dragon.
            PlayerRun.FromStage(30, "click Tab3\nwait 1\nclick PetAd\nwait 1\n", gold: 900, dataDir: dataDir);
            var commands = "type StageLevelInputField 12\ntype GoldInputField 7\ntype Pet2InputField 2\nclick StartButton\nwait 1\nshow\nclick Tab3\nwait 1\nclick Pet_Dragon\nshow\n";
            var shown = Shows.Of(PlayerRun.Run(commands, "Cheat", dataDir));
            Assert.Contains("StartPanel/StageLevelText: 第12关", shown[0]);
            Assert.Contains("GoldViewer/GoldText: 7", shown[0]);
            Assert.Contains("PetPanel/Use Image: Dragon owned", shown[1]);
            Assert.Contains("PetView/Dragon_Lv_3", shown[1]);
            Assert.DoesNotContain("Wolf owned", shown[1]);
        }
    }
}
