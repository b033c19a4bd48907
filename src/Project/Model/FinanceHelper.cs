/*
 * A lazily created singleton that parses the FinanceChart JSON resource once, keeping the Starter
 * row and the Reward rows. It then answers gold questions: the current gold from Database, the
 * reward for a stage level, and a starter grant made once and remembered in PlayerPrefs.
 */
using System.Collections.Generic;
using Project.DataModel;
using UnityEngine;
using LitJson;

namespace Project.Model
{
    public class FinanceHelper
    {
        private static FinanceHelper instance;

        private static string starterGoldKey = "finance_starter_gold";

        private List<JsonData> rewards = new List<JsonData>();
        private JsonData starter;

        public static FinanceHelper Instance
        {
            get
            {
                if (instance == null) instance = new FinanceHelper();
                return instance;
            }
        }

        private FinanceHelper()
        {
            var json = JsonMapper.ToObject(Resources.Load("Charts/FinanceChart").ToString());

            for (int i = 0; i < json.Count; i++)
            {
                // If several rows have the Id Starter, the last one wins, and rows with other Ids
                // are dropped. Rewards keep chart order, which GetRewardAtStageLevel relies on.
                if (json[i]["Id"].ToString() == "Starter") starter = json[i];
                else if (json[i]["Id"].ToString() == "Reward") rewards.Add(json[i]);
            }
        }

        /// <summary>
        /// 재화 얻기
        /// </summary>
        /// <returns></returns>
        public int GetGold()
        {
            return Database.GetGold();
        }

        /// <summary>
        /// 스테이지 레벨에서 한 번 떨어지는 재화 (해당 레벨 이하의 마지막 구간)
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetRewardAtStageLevel(int level)
        {
            int gold = 0;
            foreach (var reward in rewards)
            {
                // Takes the last row in chart order whose Stage_Level is at most level, not the
                // row with the largest Stage_Level. With rows 1→10 then 5→50, level 7 gives 50 and
                // level 0 gives 0.
                if (int.Parse(reward["Stage_Level"].ToString()) <= level) gold = int.Parse(reward["Gold"].ToString());
            }
            return gold;
        }

        /// <summary>
        /// 첫 스테이지에서 새 플레이어에게 시작 재화를 한 번 지급합니다
        /// </summary>
        /// <param name="stageLevel"></param>
        public void SetStarterGold(int stageLevel)
        {
            if (stageLevel != int.Parse(starter["Stage_Level"].ToString())) return;
            // The flag persists in PlayerPrefs, so replaying the starter stage grants nothing
            // more.
            if (PlayerPrefs.GetInt(starterGoldKey, 0) == 1) return;

            Database.AddGold(int.Parse(starter["Gold"].ToString()));
            PlayerPrefs.SetInt(starterGoldKey, 1);
        }
    }
}
