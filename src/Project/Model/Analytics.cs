/*
 * Wraps one persistent analytics object that turns game events into named Firebase events through
 * SelviTix.Analytics. The first read of Instance creates a hidden GameObject, keeps it across
 * scene loads and initialises SelviTix.Analytics once; Unity then calls OnApplicationPause on it,
 * so a Tenjin connection is made on every resume. Init stores a group prefix that every event
 * method puts in front of its event name, so it should be called before any event is logged. Each
 * event method only builds a string and logs it; none returns a value or checks its arguments.
 */
using UnityEngine;

namespace Project.Model {
    public class Analytics : MonoBehaviour {
        #region SINGLETON

        /// <summary>
        /// Backing field for Instance; stays null until the first read, and Unity's overloaded null
        /// check also treats a destroyed component as null, which makes Instance build a new one.
        /// </summary>
        static Analytics instance;

        public static Analytics Instance {
            get {
                if (instance == null) {
                    // Builds the component on a fresh GameObject instead of looking for one in the
                    // scene, so an Analytics placed in a scene by hand is not the one returned.
                    instance = new GameObject ().AddComponent<Analytics> ();
                    DontDestroyOnLoad (instance.gameObject);
                    instance.name = typeof (Analytics).Name;
                    SelviTix.Analytics.Init ();
                }
                return instance;
            }
        }

        #endregion

        void OnApplicationPause (bool pause) {
            // Runs only on resume (pause is false), not when the app goes to the background.
            if (!pause) {
                SelviTix.Analytics.TenjinConnect ();
            }
        }

        /// <summary>
        /// Prefix shared by every event name; set only through Init, so events logged before Init
        /// carry no group.
        /// </summary>
        string adsChartGroup;

        public void Init (string adsChartGroup) {
            this.adsChartGroup = adsChartGroup;
        }

        public void Total_User_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Total_User_Count");
        }

        public void Interstitial_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Interstitial_Count");
        }

        public void Continue_Reward_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Continue_Reward_Count");
        }

        public void Stage_Clear_Addtional_Reward_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Stage_Clear_Addtional_Reward_Count");
        }

        public void Shop_Reward_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Shop_Reward_Count");
        }

        /// <summary>
        /// Builds the name with string.Format; with group "A" and id 3 the event is
        /// "A_Dragon_3_Reward".
        /// </summary>
        public void Dragon_Reward (int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Dragon_{1}_Reward", adsChartGroup, id));
        }

        public void Stage_Item_Reward (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Item_Reward", adsChartGroup, level));
        }

        public void Stage_Item_Interstitial (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Item_Interstitial", adsChartGroup, level));
        }

        /// <summary>
        /// Arguments fill the name in the order stage, pet id, pet level: Pet_Reward(5, 2, 4) under
        /// group "A" logs "A_Stage_5_Pet_2_Level_4_Reward".
        /// </summary>
        public void Pet_Reward (int stageLevel, int id, int petLevel) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Pet_{2}_Level_{3}_Reward", adsChartGroup, stageLevel, id, petLevel));
        }

        public void Pet_Coin (int stageLevel, int id, int petLevel) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Pet_{2}_Level_{3}_Coin", adsChartGroup, stageLevel, id, petLevel));
        }

        public void Magic_Reward (int stageLevel, int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Magic_{2}_Reward", adsChartGroup, stageLevel, id));
        }

        public void Magic_Coin (int stageLevel, int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Magic_{2}_Coin", adsChartGroup, stageLevel, id));
        }

        public void Stage_Start (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Start", adsChartGroup, level));
        }

        public void Stage_Fail (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Fail", adsChartGroup, level));
        }

        public void Stage_Clear (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Clear", adsChartGroup, level));
        }

        public void Stage_Continue (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Continue", adsChartGroup, level));
        }

        public void Stage_Retry (int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Stage_{1}_Retry", adsChartGroup, level));
        }

        public void Skill_Fire_Up_Count (int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Skill_Fire_{1}_Up_Count", adsChartGroup, id));
        }

        public void Skill_Breath_Duration_Up_Count (int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Skill_Breath_Duration_{1}_Up_Count", adsChartGroup, id));
        }

        public void Skill_Breath_Cooldown_Up_Count (int id) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Skill_Breath_Cooldown_{1}_Up_Count", adsChartGroup, id));
        }

        public void Pet_Buy_Count (int id, int level) {
            SelviTix.Analytics.FirebaseLogEvent (string.Format ("{0}_Pet_{1}_Level_{2}_Buy_Count", adsChartGroup, id, level));
        }

        public void Option_Touch_Count () {
            SelviTix.Analytics.FirebaseLogEvent (adsChartGroup + "_Option_Touch_Count");
        }
    }
}
