using Project.Model;
using Project.Model.Enemies;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Enemy kinds and obstacles, each on the stage that holds it (see the Player's stage prefabs).</summary>
    public class EnemyTests
    {
        /// <param name="stage">4 Dash, 5 Clone, 7 Shield, 8 Spikes, 9 Cogwheel on rails; each with two plain monsters.</param>
        /// <param name="enemies">All enemies the victory counts: a clone splits into three when killed.</param>
        [Theory]
        [InlineData(4, 3)]
        [InlineData(5, 6)]
        [InlineData(7, 3)]
        [InlineData(8, 2)]
        [InlineData(9, 2)]
        public void J15_StageOfEachEnemyKindOrObstacleIsWon(int stage, int enemies)
        {
            var guide = stage == 9 ? "click GuideSubmitButton\n" : "";
            var output = PlayerRun.FromStage(stage, guide + "click StartButton\nwait 8\nshow\n");
            var shown = Shows.Of(output)[0];
            Assert.Contains("VictoryPopup/StageLevelText: 关卡 " + stage, shown);
            Assert.Contains("VictoryPopup/EnemyText: " + enemies, shown);
            Assert.DoesNotContain("Exception", output);
        }
    }

    /// <summary>J15 in this process: on the Player's stage 40 the Dash monster is level 2 and outlives many shots; the hero's bullets must not block its sight line.</summary>
    [Collection("Engine")]
    public class DashMonsterTests
    {
        [Fact]
        public void J15_DashMonsterTelegraphsItsDashAtTheHeroThatShootsIt()
        {
            SdkRig.Begin();
            DashMonster dash = null;
            bool telegraphed = false, underFire = false;
            bool Telegraphing() => dash != null && dash.transform.Find("DashRange").gameObject.activeSelf;
            SdkRig.Log(() =>
            {
                Player.Runner.Start("Cheat");
                foreach (var command in new[] { "type StageLevelInputField 40", "type GoldInputField 0", "click StartButton", "wait 1", "click StartButton" })
                    Player.Runner.Do(command);
                dash = Object.FindObjectOfType<DashMonster>();
                for (int i = 0; i < 180 && dash != null && !telegraphed; i++)
                {
                    SdkRig.Frames(1);
                    underFire |= Object.FindObjectsOfType<Bullet>().Length > 0;
                    telegraphed = Telegraphing();
                }
            });

            Assert.True(underFire);
            Assert.True(telegraphed);

            // A freeze (the Dryad's skill) as the dash sets off holds the monster where it stands; once it melts it chases and telegraphs again.
            Object.FindObjectOfType<HeroController>().SetState<Project.Model.HeroStates.DeadState>(); // the hero holds fire
            Vector3 held = Vector3.zero;
            float moved = 0f;
            SdkRig.Log(() =>
            {
                while (telegraphed)
                {
                    SdkRig.Frames(1);
                    telegraphed = Telegraphing();
                }
                held = dash.transform.position;
                dash.Freeze(1.5f);
                for (int i = 0; i < 85; i++)
                {
                    SdkRig.Frames(1);
                    moved = Mathf.Max(moved, Vector3.Distance(held, dash.transform.position));
                }
                for (int i = 0; i < 60 && !telegraphed; i++)
                {
                    SdkRig.Frames(1);
                    telegraphed = Telegraphing();
                }
            });
            Assert.True(moved < 0.1f);
            Assert.True(telegraphed);
        }
    }
}
