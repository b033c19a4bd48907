/*
 * Checks how stages past 100 pick their maps: the saved map order in a Player run's prefs file,
 * its survival across a restart, its clearing at stage 110, and the map loaded in-process for
 * stage 150.
 */
using System;
using System.IO;
using System.Linq;

namespace Game.Tests
{
    /// <summary>Stages past 100: MapLoader takes maps 51-100 in an order shuffled per ten stages and kept in prefs.</summary>
    public class StageTests
    {
        const string OrderKey = "random_stage_level_list";

        [Fact]
        public void J16_Stage101ShufflesTheMapOrderAndKeepsItAcrossARestart()
        {
            var dataDir = PlayerRun.NewDataDir();
            var output = PlayerRun.FromStage(101, "click StartButton\nwait 2\nshow\n", dataDir: dataDir);
            var order = Pref(dataDir, OrderKey);
            // Sorting the dash-separated entries and joining them gives 123456789 only if the
            // order holds each of 1 to 9 exactly once.
            Assert.Equal("123456789", string.Concat(order.Split('-', StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x)));
            Assert.Contains("log=A_Stage_101_Start", output);
            Assert.DoesNotContain("Exception", output);

            var restart = PlayerRun.Run("wait 1\nshow\n", dataDir: dataDir);
            Assert.Contains("StartPanel/StageLevelText: 第101关", restart);
            Assert.Equal(order, Pref(dataDir, OrderKey));
        }

        [Fact]
        public void TenthStageClearsTheOrder()
        {
            var dataDir = PlayerRun.NewDataDir();
            var output = PlayerRun.FromStage(110, "show\n", dataDir: dataDir);
            Assert.Contains("StartPanel/StageLevelText: 第110关", output);
            Assert.DoesNotContain("Exception", output);
            // An empty string means the key is saved with no value; Pref returns null only when
            // the key is absent.
            Assert.Equal("", Pref(dataDir, OrderKey));
        }

        /// <summary>A string the game saved in PlayerPrefs, as the prefs file in the data folder holds it; null when absent.</summary>
        static string Pref(string dataDir, string key)
        {
            // Each line holds three tab-separated fields, the second the URI-escaped key and the
            // third the escaped value; ReadAllLines throws if the file is missing.
            var line = File.ReadAllLines(Path.Combine(dataDir, "playerprefs.txt"))
                .Select(l => l.Split('\t')).FirstOrDefault(p => p.Length == 3 && Uri.UnescapeDataString(p[1]) == key);
            return line == null ? null : Uri.UnescapeDataString(line[2]);
        }
    }

    [Collection("Engine")]
    public class MapOrderTests
    {
        [Fact]
        public void EveryFiftiethStagePastHundredTakesTheLastMap()
        {
            SdkRig.Begin();
            UnityEngine.EngineHost.RegisterPrefab("Stages/Stage_100", () => new UnityEngine.GameObject("Stage_100"));
            // Stage 150 is expected to load the Stage_100 prefab registered above.
            var map = new Project.Model.MapLoader().LoadMap(150);
            Assert.Equal("Stage_100(Clone)", map.gameObject.name);
        }
    }
}
