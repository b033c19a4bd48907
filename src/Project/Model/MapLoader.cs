/*
 * Loads the stage prefab for a stage level from the Resources Stages folder, places it at the
 * origin and attaches a Map component. Levels up to 100 use the map with the same number. Later
 * levels cycle through maps 51–100 in blocks of ten, where the first nine levels of each block use
 * a shuffled order kept in PlayerPrefs.
 */
using UnityEngine;

namespace Project.Model
{
    public class MapLoader
    {
        public Map LoadMap(int stageLevel)
        {
            string map = this.FindMapName(stageLevel);
            GameObject original = Resources.Load<GameObject>("Stages/" + map);
            
            GameObject instance = Object.Instantiate<GameObject>(original, Vector3.zero, Quaternion.identity);
            return instance.AddComponent<Map>();
        }

        string FindMapName(int stageLevel)
        {
            int number = 0;
            if (stageLevel <= 100)
            {
                number = stageLevel;
            }
            else
            {
                // At the first level of a block (101, 111, …), if no order is saved, the digits
                // 1–9 are shuffled and saved joined by dashes with a trailing dash. The empty last
                // entry that Split produces is never indexed.
                if (stageLevel % 10 == 1 && PlayerPrefs.GetString("random_stage_level_list").Length == 0)
                {
                    string random_stage_level_list = "";
                    System.Collections.Generic.List<int> tmp = new System.Collections.Generic.List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                    while (0 < tmp.Count)
                    {
                        int index = Random.Range(0, tmp.Count);
                        random_stage_level_list += tmp[index] + "-";
                        tmp.RemoveAt(index);
                    }
                    PlayerPrefs.SetString("random_stage_level_list", random_stage_level_list);
                }

                if (0 < (stageLevel % 10))
                {
                    string[] random_stage_level_list = PlayerPrefs.GetString("random_stage_level_list").Split('-');
                    int i = stageLevel % 10 - 1;
                    // For example, 101 gives 50 + 1 − 1 + order[0], a map in 51–59. 125 gives 50 +
                    // 25 − 5 + order[4], a map in 71–79. 151 wraps back to 51–59.
                    number = 50 + (stageLevel % 50) - (stageLevel % 10) + int.Parse(random_stage_level_list[i]);
                }
                else if ((stageLevel % 10) == 0)
                {
                    PlayerPrefs.SetString("random_stage_level_list", "");
                    // The last level of a block is fixed: 110 gives 50 + 9 + 1 = 60 and 150 gives
                    // 100. The saved order is cleared so the next block is shuffled anew.
                    number = 50 + (stageLevel - 1) % 50 + 1;
                }
            }
            return string.Format("Stage_{0}", number);
        }
    }
}
