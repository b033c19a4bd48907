/*
 * Exercises the SelviTix layer inside the in-process engine: safe-area fitting, the review
 * singleton, purchase and analytics calls with their log lines, player grouping, and ad placements
 * that never loaded. A separate class runs the Player at stages 45 and 44 and reads each run's
 * saved review flag back from its data folder. All classes share the Engine collection because
 * they use one process-wide engine, and the review test also changes the data folder environment
 * variable.
 */
using System;
using System.Reflection;
using SelviTix.Advertisements;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>J20: the SelviTix layer in-process, and J21 through the Player (its saved flag read back from the data folder).</summary>
    [Collection("Engine")]
    public class SelviTixTests
    {
        [Fact]
        public void J20_SelviTixLayerFitsReviewsPurchasesAndLogs()
        {
            SdkRig.Begin();
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(540, 960);
            SdkRig.Frames(1);
            // Both panels start at 100 x 100; only the one marked android is expected to be
            // resized to the safe area.
            var fitted = Fit(canvas, true);
            var left = Fit(canvas, false);

            int reviews = 0, inits = 0, purchases = 0;
            var review = SelviTix.InAppReview.Instance;
            // Instance returns the same object on each call until that object is destroyed, as the
            // end of the test checks.
            Assert.Same(review, SelviTix.InAppReview.Instance);
            review.onComplete = () => reviews++;
            var iap = new SelviTix.IAP { onInit = () => inits++, onPurchaseComplete = () => purchases++ };
            var log = SdkRig.Log(() =>
            {
                SdkRig.Frames(1);
                review.ShowReviewPopup();
                iap.Init();
                iap.Purchase("dragonhero_noads");
                SelviTix.Analytics.FirebaseLogEvent("A_Total_User_Count");
                SelviTix.Analytics.TenjinLogEvent("open");
            });

            // portrait: the canvas width (540 after its scaler) over the screen width scales the 1080 x 1920 safe area
            Assert.Equal(new Vector2(540, 960), fitted.sizeDelta);
            Assert.Equal(new Vector2(0.5f, 0.5f), fitted.pivot);
            Assert.Equal(new Vector2(100, 100), left.sizeDelta);
            Assert.Equal((1, 1, 1), (reviews, inits, purchases));
            Assert.True(iap.Inited);
            Assert.Contains("IAP.Purchase.id=dragonhero_noads", log);
            Assert.Contains("Firebase Analytics :: log=A_Total_User_Count", log);
            Assert.Contains("Tenjin Analytics :: log=open", log);
            // GetGroup(1) is expected to give A; for 5, only the range 1 to 5 of the value cast to
            // int is checked.
            Assert.Equal(SelviTix.SystemInfo.Group.A, SelviTix.SystemInfo.GetGroup(1));
            Assert.InRange((int)SelviTix.SystemInfo.GetGroup(5), 1, 5);

            UnityEngine.Object.Destroy(review.gameObject);
            // The frame lets Unity finish the deferred Destroy, after which Instance hands out a
            // new object.
            SdkRig.Frames(1);
            Assert.NotSame(review, SelviTix.InAppReview.Instance);
        }

        [Fact]
        public void AdPlacementsThatNeverLoadedShowNothing()
        {
            SdkRig.Begin();
            var ads = new GameObject("Advertising").AddComponent<Advertising>();
            Set(ads, "banners", new[] { new Banner() });
            Set(ads, "interstitials", new[] { new Interstitial(), new Interstitial() });
            Set(ads, "rewards", new[] { new Reward() });

            var log = SdkRig.Log(() =>
            {
                ads.Init();
                var banner = ads.FindBanner(0);
                banner.Init();
                banner.Show();
                banner.SetMute(true);
                banner.Hide();
                ads.FindInterstitial(1).Show();
                ads.FindReward(0).Show();
            });

            // Apart from Max.Init, every placement call is expected to log nothing, and with
            // nothing loaded both Find-loaded calls return null.
            Assert.Equal("Max.Init", log.Trim());
            Assert.Null(ads.FindLoadedInterstitial());
            Assert.Null(ads.FindLoadedReward());
            // Only one banner was set, so index 1 falls outside the array.
            Assert.Throws<IndexOutOfRangeException>(() => ads.FindBanner(1));
        }

        static RectTransform Fit(GameObject canvas, bool android)
        {
            var go = new GameObject("Panel");
            go.transform.SetParent(canvas.transform, false);
            var rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(100, 100);
            Set(go.AddComponent<SelviTix.UI.FitToSafeArea>(), "android", android);
            return rect;
        }

        static void Set(object target, string field, object value)
        {
            // Looks up a non-public instance field by name; if there is no such field, GetField
            // returns null and SetValue throws.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }

    [Collection("Engine")]
    public class ReviewPromptTests
    {
        [Fact]
        public void J21_ReviewPromptFromStage45SavesItsCompletion()
        {
            var at45 = PlayerRun.NewDataDir();
            var at44 = PlayerRun.NewDataDir();
            PlayerRun.FromStage(45, "wait 1\n", dataDir: at45);
            PlayerRun.FromStage(44, "wait 1\n", dataDir: at44);

            // Only the stage 45 run is expected to save 1 under in_app_review; the stage 44 run
            // leaves the key unset.
            Assert.Equal(1, Saved(at45, "in_app_review"));
            Assert.Equal(-1, Saved(at44, "in_app_review"));
        }

        /// <summary>The int the game saved under key in that data folder, -1 when none.</summary>
        static int Saved(string dataDir, string key)
        {
            // Points the engine at the given data folder and resets it so PlayerPrefs reloads from
            // there; the variable stays set for later tests in this process.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            EngineHost.Reset();
            return PlayerPrefs.GetInt(key, -1);
        }
    }
}
