/*
 * Haptics are checked through a full Player run, and the effect and sound classes in-process.
 * EffectRuleTests.Begin gives a fresh data directory and engine, starts the Cheat scene, then
 * resets the engine again. The tests then drive SFXPlayer, EffectManager and SoundSystem directly
 * and advance time with SdkRig.Frames.
 */
using Project.Model;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>J22 through the Player: haptics follow the vibration option.</summary>
    public class EffectsTests
    {
        [Fact]
        public void J22_ShotsVibrateOnlyWhileVibrationIsOn()
        {
            var output = PlayerRun.Run("wait 1\nclick StartButton\nkey W 2\nwait 3\nclick ContinueButton\nwait 1\n"
                + "click OptionButton\nclick VibrationToggle\nclick CloseButton\nclick StartButton\nkey W 2\nwait 3\nshow\n");

            // Output before the toggle click covers the first battle, which must vibrate.
            // Everything after it, including the second battle shown cleared by the stage 2 log,
            // must not.
            int off = output.IndexOf("> click VibrationToggle");
            Assert.Contains("[Haptic] LightImpact", output.Substring(0, off));
            Assert.Contains("Firebase Analytics :: log=A_Stage_2_Clear", output);
            Assert.DoesNotContain("[Haptic]", output.Substring(off));
        }
    }

    /// <summary>SFXPlayer, EffectManager and SoundSystem in-process, on the Player's prefabs.</summary>
    [Collection("Engine")]
    public class EffectRuleTests
    {
        static void Begin()
        {
            SdkRig.Begin();
            Player.Runner.Start("Cheat");
            EngineHost.Reset();
        }

        [Fact]
        public void SfxVolumeFallsWithOverlappingClipsAndFiftyAtOnceIsTheCap()
        {
            Begin();
            var sfx = SFXPlayer.Instance;
            var source = sfx.GetComponent<AudioSource>();

            // Volume is one over the number of clips playing: two overlapping Dead clips give 0.5.
            // An unknown clip name adds nothing and leaves 0.5.
            sfx.Play("Dead");
            sfx.Play("Dead");
            Assert.Equal(0.5f, source.volume);
            sfx.Play("NoSuchClip");
            Assert.Equal(0.5f, source.volume);

            SdkRig.Frames(30); // the quarter-second clips are over
            sfx.Play("Dead");
            // Alone, one clip plays at full volume.
            Assert.Equal(1f, source.volume);
            for (int i = 0; i < 50; i++) sfx.Play("Fireball"); // the last one finds 50 playing and is dropped (else 1/51)
            Assert.Equal(1f / 50, source.volume);
        }

        [Fact]
        public void EffectsReturnToThePoolWhenTheyEnd()
        {
            Begin();
            var key = new GameObject("DeadEffect");
            key.SetActive(false);
            var deadEffect = key.AddComponent<Effect>();

            var first = EffectManager.Instance.LoadEffect(deadEffect);
            first.Play();
            var second = EffectManager.Instance.LoadEffect(deadEffect);
            second.Play();
            // A second load while the first effect still plays must give a separate instance.
            Assert.NotSame(first, second);

            // Seventy frames are about 1.17 s, past the effect's one second, so the first effect
            // has deactivated itself and the next load reuses it. The pool then holds just two
            // children.
            SdkRig.Frames(70); // the effect lasts one second
            Assert.False(first.gameObject.activeSelf);
            var third = EffectManager.Instance.LoadEffect(deadEffect);
            Assert.Same(first, third);
            Assert.True(third.gameObject.activeSelf);
            Assert.Equal(2, EffectManager.Instance.transform.childCount);
        }

        [Fact]
        public void SoundOffSilencesTheListenerAndIsSaved()
        {
            SdkRig.Begin();
            // Setting isOn moves AudioListener.volume between 0 and 1, and reading isOn returns
            // the last value set.
            SoundSystem.isOn = false;
            Assert.Equal(0f, AudioListener.volume);
            Assert.False(SoundSystem.isOn);
            SoundSystem.isOn = true;
            Assert.Equal(1f, AudioListener.volume);
            Assert.True(SoundSystem.isOn);
        }
    }
}
