/*
 * Drives the option popup through the Player. Toggles are clicked while a battle waits behind the
 * open popup, screens are compared before and after the clicks, and a second launch on the same
 * data directory reads the saved values back.
 */
namespace Game.Tests
{
    /// <summary>The option popup: pause and resume, the vibration, sound and D-pad toggles saved and applied, the terms button.</summary>
    public class OptionTests
    {
        [Fact]
        public void J8_OptionsPauseTheBattleToggleSettingsAndOpenTheTerms()
        {
            // With the popup open, the 4 s wait leaves the count at 0%, which shows the battle is
            // paused. After the popup closes, another 4 s finish the battle.
            var output = PlayerRun.Run("wait 1\nclick StartButton\nclick OptionButton\nwait 4\nshow\n"
                + "click VibrationToggle\nclick SoundToggle\nclick DPadToggle\nclick TermsButton\nshow\nclick CloseButton\nwait 4\nshow\n");
            var screens = Shows.Of(output);
            Assert.Contains("log=A_Option_Touch_Count", output);
            Assert.Contains("OptionPopup", Shows.Open(screens[0]));
            Assert.Contains("EnemyCountViewer/EnemyCountText: 0%", screens[0]);
            Assert.Contains("VibrationToggle/On: on", screens[0]);
            Assert.Contains("SoundToggle/On: on", screens[0]);
            Assert.Contains("DPadToggle/Off: off", screens[0]);

            Assert.Contains("VibrationToggle/Off: off", screens[1]);
            Assert.Contains("SoundToggle/Off: off", screens[1]);
            Assert.Contains("DPadToggle/On: on", screens[1]);
            Assert.Contains("ReciveMessageFromUnity type=25", output);

            Assert.DoesNotContain("OptionPopup", Shows.Open(screens[2]));
            Assert.Contains("VictoryPopup", Shows.Open(screens[2]));
            // Vibration is switched off before CloseButton, so the resumed battle must not
            // vibrate.
            Assert.DoesNotContain("[Haptic]", output.Substring(output.IndexOf("> click CloseButton")));
        }

        [Fact]
        public void TogglesAreSavedAndAppliedAfterARestart()
        {
            var dir = PlayerRun.NewDataDir();
            var first = PlayerRun.Run("wait 1\nclick StartButton\nwait 1\nclick OptionButton\nclick VibrationToggle\nclick SoundToggle\nclick DPadToggle\nclick CloseButton\n", dataDir: dir);
            // The first run vibrates before the toggle click. So the silence in the second run
            // comes from the saved option, not from a battle without shots.
            Assert.Contains("[Haptic]", first.Substring(0, first.IndexOf("> click OptionButton")));

            var output = PlayerRun.Run("wait 1\nclick OptionButton\nshow\nclick CloseButton\nclick StartButton\nwait 4\n", dataDir: dir);
            var screen = Shows.Of(output)[0];
            Assert.Contains("VibrationToggle/Off: off", screen);
            Assert.Contains("SoundToggle/Off: off", screen);
            Assert.Contains("DPadToggle/On: on", screen);
            Assert.Contains("log=A_Stage_1_Clear", output);
            Assert.DoesNotContain("[Haptic]", output);
        }
    }
}
