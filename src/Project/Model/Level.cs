using Project.DataModel;
using Project.MapEditor;

namespace Project.Model
{
    public class Level
    {
        /// <summary>
        /// 현재 스테이지 레벨 가져오기
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentStageLevel()
        {
            return Database.GetStageLevel();
        }

        /// <summary>
        /// 현재 스테이지 레벨 설정하기
        /// </summary>
        /// <returns></returns>
        public static void SetCurrentStageLevel(int level)
        {
            Database.SetStageLevel(level);
        }
    }
}
