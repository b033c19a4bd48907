/*
 * Builds ad helper components the way scene objects start, enables, disables and clicks them, and
 * checks from the captured log what they asked the SDK for. SdkRig.Begin prepares the run and
 * SdkRig.Log records output while its lambda runs. The objects are held in variables outside the
 * lambda so that their active state can still be asserted once logging ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>J19: the ad helper components on objects, started as scene objects are, on the default (normal) channel.</summary>
    [Collection("Engine")]
    public class AdHelperTests
    {
        [Fact]
        public void J19_AdHelpersAskTheSdkOnEnableDisableAndClick()
        {
            SdkRig.Begin();
            GameObject more = null, contact = null, hide = null, cnHide = null, feedback = null;
            // The string this returns holds everything logged inside the lambda, and it is what
            // the asserts below search.
            var log = SdkRig.Log(() =>
            {
                var sdk = SdkRig.Sdk();
                more = GameObject.Find("MoreGames");
                contact = GameObject.Find("Contact");
                more.GetComponent<openGame>().Click_Game();

                var banner = new GameObject("Banner");
                banner.AddComponent<bannerControl>();
                // Banner and Native are added while active and then deactivated, so each component
                // is enabled and then disabled within this run.
                banner.SetActive(false);
                var native = new GameObject("Native");
                native.AddComponent<nativeControl>();
                native.SetActive(false);
                new GameObject("Inter").AddComponent<InsterControl>();
                // This runs after Banner, Native and Inter are set up and before the later objects
                // exist, so only those three are present for these 60 frames.
                SdkRig.Frames(60);

                var shown = new GameObject("Shop");
                // Shop stays inactive while sort and position are set, so both are in place when
                // it is activated; the asserted design event carries "Shop" and "Main".
                shown.SetActive(false);
                var impression = shown.AddComponent<Impression>();
                impression.sort = "Shop";
                impression.position = "Main";
                shown.SetActive(true);

                hide = new GameObject("Restore");
                hide.AddComponent<AndroidHide>();
                cnHide = new GameObject("Noads");
                cnHide.AddComponent<AndroidCNHide>();
                feedback = new GameObject("Feedback");
                feedback.AddComponent<Button>();
                feedback.AddComponent<FeedbackButton>();
            });

            Assert.True(more.activeSelf);
            Assert.True(contact.activeSelf);
            // Only the type codes are checked, each followed by "msg="; only type 4 also has its
            // message checked, as 0.
            Assert.Contains("type=18 msg=", log);
            Assert.Contains("type=4 msg=0", log);
            Assert.Contains("type=14 msg=", log);
            Assert.Contains("type=19 msg=", log);
            Assert.Contains("type=16 msg=", log);
            Assert.Contains("type=3 msg=", log);
            Assert.Contains("[Garvotro] DesignEvent Shop:impression:Main", log);
            // These three objects were created active and must have been deactivated by their
            // helper components.
            Assert.False(hide.activeSelf);
            Assert.False(cnHide.activeSelf);
            Assert.False(feedback.activeSelf);
            Assert.DoesNotContain("Exception", log);
        }
    }
}
