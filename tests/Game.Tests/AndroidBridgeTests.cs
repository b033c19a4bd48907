/*
 * Checks the game's bridge to the Android activity in two ways. Whole runs through PlayerRun are
 * searched for the activity's requests (the ReciveMessageFromUnity type=N lines), toasts and
 * analytics. In-process tests build an SDK object or a MarReceive by hand and feed it messages.
 * SdkRig supplies the in-process pieces: Begin gives each test its own data directory and a reset
 * engine, Frames advances the engine at a fixed step, and Log captures what a piece of work
 * prints. Begin must run before any object is built, because the reset comes after the objects
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>In-process helpers: a fresh engine, the console lines a piece of work prints, and the SDK object as the Init scene lays it out.</summary>
    static class SdkRig
    {
        /// <summary>
        /// Sixty frames make one second of game time, so Frames(40) advances about 0.67 s and
        /// Frames(30) half a second.
        /// </summary>
        public const float Dt = 1f / 60;

        public static void Begin()
        {
            // A new directory per call keeps saved progress from one test out of another; it is
            // set before the reset, the same order the tests use when they relaunch on existing
            // data.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", PlayerRun.NewDataDir());
            EngineHost.Reset();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) EngineHost.Frame(Dt);
        }

        /// <summary>
        /// Redirects Console.Out to a StringWriter while work runs and returns all it wrote. The
        /// finally block restores the previous writer even when work throws; the exception then
        /// propagates and nothing is returned, so a failing assertion inside work never leaves
        /// later tests writing into this writer.
        /// </summary>
        public static string Log(Action work)
        {
            var before = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { work(); }
            finally { Console.SetOut(before); }
            return writer.ToString();
        }

        /// <summary>The SDK with its tips panel, ad placeholders, more-games and contact objects, started on the default channel.</summary>
        public static SDK Sdk()
        {
            var root = new GameObject("SDK");
            var sdk = root.AddComponent<SDK>();
            sdk.tips = Child("Tips", root);
            // The Text under Tips matches the Tips/Text element whose messages the Player runs
            // assert on.
            Child("Text", sdk.tips).AddComponent<Text>();
            sdk.isAd = true;
            // The banner, native and interstitial placeholders start inactive, as the last
            // argument to Child sets.
            sdk.banner_ = Child("Banner", root, false);
            sdk.native_ = Child("Native", root, false);
            sdk.inter_ = Child("Inter", root, false);
            Child("MoreGames", root).AddComponent<openGame>();
            Child("Contact", root).AddComponent<Contanct>();
            // One frame lets the new components run their start-up before the caller uses the SDK.
            Frames(1);
            return sdk;
        }

        /// <summary>
        /// SetParent with worldPositionStays false keeps the new object's local transform unchanged
        /// under the parent. The active flag defaults to true; only the ad placeholders pass false.
        /// </summary>
        public static GameObject Child(string name, GameObject parent, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }
    }

    /// <summary>J18 through the Player on the normal and the debug channel, and the rules of SDK and MarReceive in-process.</summary>
    public class AndroidBridgeTests
    {
        /// <summary>
        /// Dismisses the guide and opens Tab1, where DurationUp and WeaponUp are clicked in the
        /// runs below.
        /// </summary>
        const string ToSkills = "click GuideSubmitButton\nclick Tab1\nwait 1\n";

        [Fact]
        public void J18_BannerMoreGamesVideoToastAndBackKeyGoThroughTheActivity()
        {
            // One run covers every request: the more-games click, the rewarded DurationUp video, a
            // WeaponUp the gold cannot pay for, and the Escape key. The show after Escape is
            // expected never to echo.
            var output = PlayerRun.FromStage(2, "click MoreGamesButton\n" + ToSkills + "click DurationUp\nwait 1\nclick WeaponUp\nshow\nkey Escape\nshow\n");

            Assert.Contains("ReciveMessageFromUnity type=4 msg=0", output);
            Assert.Contains("ReciveMessageFromUnity type=18", output);
            Assert.Contains("ReciveMessageFromUnity type=14", output);
            // the rewarded video goes out as type 5 and the device's answer upgrades the skill
            Assert.Contains("ReciveMessageFromUnity type=5", output);
            Assert.Contains("DurationPanel/DurationLevel: 2/3", output);
            // not enough gold: the tips panel and the Android toast
            Assert.Contains("[Android] Toast: 金币不够~", output);
            Assert.Contains("Tips/Text: 金币不够~", output);
            // the back key quits at once on a channel without the exit flow
            var afterEscape = output.Substring(output.IndexOf("> key Escape"));
            // If the Escape command never echoed, IndexOf returns -1 and Substring throws, which
            // also fails the test.
            Assert.Contains("[Umeng] onKillProcess", afterEscape);
            Assert.DoesNotContain("> show", afterEscape);
        }

        [Fact]
        public void DebugChannelShowsPlaceholdersAndFakesAFailedVideo()
        {
            // Channel 1000 starts from the Cheat scene with stage 2 and 0 gold. There, ads appear
            // as placeholders, no request reaches the activity, and the video fails at once, so
            // DurationUp stays at level 1.
            var output = PlayerRun.Run("type StageLevelInputField 2\ntype GoldInputField 0\nclick StartButton\nwait 1\n" + ToSkills + "click DurationUp\nshow\n", "Cheat", channel: "1000");

            Assert.Contains("Banner: [banner ad]", output);
            Assert.DoesNotContain("ReciveMessageFromUnity", output);
            Assert.Contains("Tips/Text: 领取失败~", output);
            Assert.Contains("DurationPanel/DurationLevel: 1/3", output);
            Assert.DoesNotContain("MoreGamesButton", output);
        }

        [Fact]
        public void HuaweiChannelHidesContactMoreGamesAndNativeAds()
        {
            // On channel 1012, holding W for 2 s clears stage 1 while banners are still requested.
            // The contact and more-games buttons are absent, and no type 19 request is sent.
            var output = PlayerRun.Run("wait 1\nshow\nclick StartButton\nkey W 2\nwait 3\nshow\n", channel: "1012");

            Assert.Contains("VictoryPopup", output);
            Assert.Contains("ReciveMessageFromUnity type=4 msg=0", output);
            Assert.DoesNotContain("ContactButton", output);
            Assert.DoesNotContain("MoreGamesButton", output);
            Assert.DoesNotContain("type=19", output);
        }
    }

    /// <summary>
    /// These tests build engine objects directly, so they share engine state with the other Engine
    /// collection tests.
    /// </summary>
    [Collection("Engine")]
    public class AndroidBridgeRuleTests
    {
        [Fact]
        public void VideoResultsAnswerTheRequestsInOrder()
        {
            SdkRig.Begin();
            var results = new List<string>();
            var log = SdkRig.Log(() =>
            {
                var sdk = SdkRig.Sdk();
                // Video returns true once the request is taken. Each callback records its ok flag
                // and the value passed in its structure, so the expected list checks both the
                // results and their order.
                Assert.True(sdk.Video(AReward.ADStructure((ok, value) => results.Add(ok + ":" + value), AReward.ADtype.Vides, 1)));
                sdk.Video(AReward.ADStructure((ok, value) => results.Add(ok + ":" + value), AReward.ADtype.Vides, 2));
                // About 0.67 s lets the device answer the first two requests. The third is made
                // afterwards, so only the type 7 message below can answer it.
                SdkRig.Frames(40);
                sdk.Video(AReward.ADStructure((ok, value) => results.Add(ok + ":" + value), AReward.ADtype.Vides, 3));
                // the activity reports the third video abandoned before its own answer comes
                GameObject.Find("MarReceive").GetComponent<MarReceive>().recieveMessageFromAndroid("{\"type\":7,\"msg\":\"0\"}");
            });

            // The third callback still receives its own value 3 together with the failure. The
            // toast comes from that failed answer.
            Assert.Equal(new[] { "True:1", "True:2", "False:3" }, results);
            Assert.Contains("[Android] Toast: 领取失败~", log);
            Assert.DoesNotContain("Exception", log);
        }

        [Fact]
        public void IncomingMessagesReachTheListenerOfTheirType()
        {
            SdkRig.Begin();
            var calls = new List<string>();
            var go = new GameObject("Bridge");
            var mar = go.AddComponent<MarReceive>();
            // Every probe sits on the same GameObject and writes to one shared list, so the order
            // of calls across listeners is recorded.
            mar.initLoginListener(go.AddComponent<LoginProbe>().To(calls));
            mar.initPayListener(go.AddComponent<PayProbe>().To(calls));
            mar.initGiftListener(go.AddComponent<GiftProbe>().To(calls));
            mar.initQueryGameDataListener(go.AddComponent<DataProbe>().To(calls));
            mar.initADListener(go.AddComponent<AdProbe>().To(calls));

            // The type-to-listener mapping runs as follows. Types 0 to 3 go to init success, init
            // failure, login success and login failure. Type 5 goes to pay, even when sent as a
            // string, with its msg parsed as nested JSON. Type 6 goes to gift, 7 to the ad
            // listener, and 8 passes msg raw to the data listener. Types 4 and 99 reach no
            // listener, which the exactly eight expected calls prove.
            foreach (var json in new[]
            {
                "{\"type\":0,\"msg\":\"\"}", "{\"type\":1,\"msg\":\"\"}", "{\"type\":2,\"msg\":\"\"}", "{\"type\":3,\"msg\":\"\"}",
                "{\"type\":\"5\",\"msg\":\"{\\\"payResult\\\":\\\"1\\\",\\\"productId\\\":\\\"p1\\\",\\\"orderId\\\":\\\"o9\\\"}\"}",
                "{\"type\":6,\"msg\":\"{\\\"propNumber\\\":3,\\\"propType\\\":\\\"gem\\\",\\\"msg\\\":\\\"ok\\\"}\"}",
                "{\"type\":7,\"msg\":\"1\"}", "{\"type\":8,\"msg\":\"raw\"}", "{\"type\":4,\"msg\":\"\"}", "{\"type\":99,\"msg\":\"\"}",
            })
                mar.recieveMessageFromAndroid(json);

            Assert.Equal(new[] { "init ok", "init fail", "login ok", "login fail", "pay 1 p1 o9", "gift 3 gem ok", "ad 1", "data raw" }, calls);
            // Adding MarReceive renames its GameObject to MarReceive, the name the video test
            // looks up with GameObject.Find.
            Assert.Equal("MarReceive", go.name);
        }

        [Fact]
        public void RequestsReachTheActivityAsTypeAndPayload()
        {
            SdkRig.Begin();
            var mar = new GameObject("Bridge").AddComponent<MarReceive>();
            var log = SdkRig.Log(() =>
            {
                // Pay serialises price, product id, name and description as JSON under type 2.
                // Login goes out as type 1. setPropDeliveredComplete passes the order id as plain
                // text under type 7.
                mar.Pay(600, "p1", "Gem", "Pack");
                mar.Login();
                mar.setPropDeliveredComplete("o9");
            });

            Assert.Contains("type=2 msg={\"Price\":600,\"ProductId\":\"p1\",\"ProductName\":\"Gem\",\"ProductDesc\":\"Pack\"}", log);
            Assert.Contains("type=1 msg=", log);
            Assert.Contains("type=7 msg=o9", log);
        }

        /// <summary>
        /// Each probe overrides only the callbacks under test and writes a fixed label for each. To
        /// stores the shared list and returns the probe, so it can be passed straight to its init
        /// call.
        /// </summary>
        class LoginProbe : LoginListener
        {
            List<string> calls;
            public LoginProbe To(List<string> c) { calls = c; return this; }
            public override void InitSDKSuccessful() { calls.Add("init ok"); }
            public override void InitSDKFail() { calls.Add("init fail"); }
            public override void LoginSuccess() { calls.Add("login ok"); }
            public override void LoginFail() { calls.Add("login fail"); }
        }

        class PayProbe : PayListener
        {
            List<string> calls;
            public PayProbe To(List<string> c) { calls = c; return this; }
            public override void PayResult(int code, string productId, string orderId) { calls.Add($"pay {code} {productId} {orderId}"); }
        }

        class GiftProbe : GiftListener
        {
            List<string> calls;
            public GiftProbe To(List<string> c) { calls = c; return this; }
            public override void onRedeemResult(int propNumber, string propType, string msg) { calls.Add($"gift {propNumber} {propType} {msg}"); }
        }

        class DataProbe : QueryGameDataListener
        {
            List<string> calls;
            public DataProbe To(List<string> c) { calls = c; return this; }
            public override void onResourceResult(string msg) { calls.Add("data " + msg); }
        }

        class AdProbe : ADListener
        {
            List<string> calls;
            public AdProbe To(List<string> c) { calls = c; return this; }
            public override void RewardVideo(string code) { calls.Add("ad " + code); }
        }
    }
}
