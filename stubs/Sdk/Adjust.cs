// Stand-in for the Adjust SDK: the attribution data it hands the game.
namespace com.adjust.sdk
{
    public class AdjustAttribution
    {
        public string trackerToken;
        public string trackerName;
        public string network;
        public string adgroup;
        public string creative;
        public string clickLabel;
        public string adid;
    }
}
