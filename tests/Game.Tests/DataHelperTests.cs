/*
 * Checks small data types directly: the bundled SimpleJSON parser, the AReward ad structure with
 * and without arguments, and the copy of an Adjust attribution. It also checks the IAP model's
 * no-ads flag, read again after an engine reset on the same data directory.
 */
using com.adjust.sdk;
using I2.Loc.SimpleJSON;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>J24: the data helpers, and the no-ads purchase recorded through the IAP model.</summary>
    [Collection("Engine")]
    public class DataHelperTests
    {
        [Fact]
        public void J24_DataHelpersParsePackAndCopy()
        {
            var node = JSON.Parse("{\"lang\":{\"codes\":[\"en\",\"zh\"],\"count\":2}}");
            Assert.Equal("zh", node["lang"]["codes"][1].Value);
            Assert.Equal(2, node["lang"]["count"].AsInt);

            int got = 0;
            var ad = AReward.ADStructure((ok, value) => got = value, AReward.ADtype.Inters, 500);
            // The callback is invoked by hand with the structure's own OperValue, so got shows
            // that the value round-trips.
            ad.SuccessCallback(true, ad.OperValue);
            Assert.Equal((AReward.ADtype.Inters, 500), (ad.adtype, got));
            var plain = AReward.ADStructure();
            Assert.Equal((AReward.ADtype.Vides, 0), (plain.adtype, plain.OperValue));
            Assert.Null(plain.SuccessCallback);

            var copy = new GarvotroAdjustAttribution(new AdjustAttribution
            {
                trackerToken = "t", trackerName = "n", network = "w", adgroup = "g", creative = "c", clickLabel = "l", adid = "i",
            });
            Assert.Equal("t n w g c l i", string.Join(" ", copy.trackerToken, copy.trackerName, copy.network, copy.adgroup, copy.creative, copy.clickLabel, copy.adid));
        }

        [Fact]
        public void NoadsPurchaseIsRecordedAndKept()
        {
            SdkRig.Begin();
            var iap = Project.Model.IAP.Instance;
            int inits = 0;
            iap.onInit = () => inits++;
            // The completion hook is what records the flag, so the flag reads true only if
            // PurchaseNoads calls that hook.
            iap.onNoadsPurchaseComplete = () => iap.SetNoadsPurchased(true);
            iap.Init();
            Assert.False(iap.GetNoadsPurchased());

            iap.PurchaseNoads();

            // onInit ran once, in Init; the purchase did not run it again.
            Assert.Equal(1, inits);
            Assert.True(iap.GetNoadsPurchased());
            EngineHost.Reset(); // a later launch on the same data
            Assert.True(Project.Model.IAP.Instance.GetNoadsPurchased());
        }
    }
}
