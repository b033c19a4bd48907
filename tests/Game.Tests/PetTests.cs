/*
 * Drives the Player through its pet tab and into battle, checking pet levels, ad counters and
 * which pet models spawn. Each test sends one command script to a fresh Player process and reads
 * back its printed screens and log lines. The starting stage, and for the battle test every pet's
 * level, are seeded through the Cheat scene before play.
 */
namespace Game.Tests
{
    /// <summary>Pets: levelled up by ads in the Upgrade scene's pet tab, then joining the battle.</summary>
    public class PetTests
    {
        /// <summary>
        /// One line per pet input field in the Cheat scene; the levels 3, 3, 3, 5 and 4 match the
        /// Lv suffixes J14 expects on the spawned pets.
        /// </summary>
        const string AllPets = "type Pet0InputField 3\ntype Pet1InputField 3\ntype Pet2InputField 3\ntype Pet3InputField 5\ntype Pet4InputField 4\n";

        [Fact]
        public void J11_PickedPetIsLevelledUpByAnAd()
        {
            var output = PlayerRun.FromStage(12, "click Tab3\nwait 1\nclick Pet_Cat\nclick PetAd\nwait 1\nshow\n");
            var shown = Shows.Of(output)[0];
            Assert.Contains("log=A_Pet_1_Level_1_Buy_Count", output);
            Assert.Contains("PetPanel/Use Image: Cat owned", shown);
            Assert.Contains("PetView/Cat_Lv_2: Cat model Lv2", shown);
            Assert.Contains("PetPanel/Cat_Lv_2: Cat ability Lv2", shown);
            Assert.Contains("PetPanel/PetLevel_2: *", shown);
            Assert.Contains("PetAd/Text: 0/2", shown);
            // the panel is drawn again once the ad has rewarded, not while it plays
            int shownAt = output.IndexOf("ShowRV Pet");
            // The slice runs from the ad's show line to its reward line; if either line is
            // missing, IndexOf gives -1 and Substring throws, failing the test.
            var playing = output.Substring(shownAt, output.IndexOf("rewarded Pet") - shownAt);
            Assert.DoesNotContain("impression:Pet", playing);
        }

        [Fact]
        public void PetLevelNeedsEveryAdOfItsCount()
        {
            // Wolf level 1 takes one ad, level 2 two.
            var shown = Shows.Of(PlayerRun.FromStage(12, "click Tab3\nwait 1\nclick PetAd\nwait 1\nclick PetAd\nwait 1\nshow\nclick PetAd\nwait 1\nshow\n"));
            // After two ads the Wolf shows level 2 with one of its next two ads counted; the third
            // ad completes that count, so the level becomes 3 and the counter restarts at 0/3.
            Assert.Contains("PetAd/Text: 1/2", shown[0]);
            Assert.Contains("PetView/Wolf_Lv_2", shown[0]);
            Assert.Contains("PetAd/Text: 0/3", shown[1]);
            Assert.Contains("PetView/Wolf_Lv_3", shown[1]);
        }

        [Fact]
        public void PetWithOneLevelStartsThereAndHidesTheAdOnceOwned()
        {
            var shown = Shows.Of(PlayerRun.FromStage(12, "click Tab3\nwait 1\nclick Pet_FireDragon\nshow\nclick PetAd\nwait 1\nshow\n"));
            Assert.Contains("PetView/FireDragon_Lv_5: FireDragon model Lv5", shown[0]);
            Assert.Contains("PetPanel/PetLevel_5: *", shown[0]);
            Assert.Contains("PetAd/Text: 0/1", shown[0]);
            Assert.Contains("PetPanel/Use Image: FireDragon owned", shown[1]);
            Assert.Contains("PetView/FireDragon_Lv_5", shown[1]);
            // FireDragon opens already at level 5 and needs a single ad; once it is owned, the ad
            // button leaves the clickable list.
            Assert.DoesNotContain("PetAd", Shows.Clickable(shown[1]));
        }

        [Fact]
        public void J14_OwnedPetsJoinTheBattleAndHelpBeatTheBoss()
        {
            // Stage 6 holds the boss, whose children come about 4 s into the battle; the pets' attacks win it before.
            var output = PlayerRun.Run("type StageLevelInputField 6\n" + AllPets + "click StartButton\nwait 1\nclick GuideSubmitButton\nclick StartButton\nwait 8\nshow\n", "Cheat");
            foreach (var pet in new[] { "Wolf_Lv_3", "Cat_Lv_3", "Dragon_Lv_3", "FireDragon_Lv_5", "Dryad_Lv_4" })
                Assert.Contains(pet + "(Clone)", output);
            Assert.Contains("VictoryPopup/StageLevelText: 关卡 6", Shows.Of(output)[0]);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void PetLevelledInUpgradeJoinsTheNextBattle()
        {
            var output = PlayerRun.FromStage(12, "click Tab3\nwait 1\nclick PetAd\nwait 1\nclick Tab0\nwait 1\n");
            // The Player echoes each command after "> ", so everything from the Tab0 echo onward
            // is the battle that Tab0 opens; Cat was never bought and must not spawn there.
            var battle = output.Substring(output.IndexOf("> click Tab0"));
            Assert.Contains("Wolf_Lv_1(Clone) (Project.Model.Pets.Wolf)", battle);
            Assert.DoesNotContain("Cat_Lv", battle);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
