/*
 * Boot scene that runs one-time setup in order: it enables multi-touch, targets 60 frames per
 * second, connects the database, and initializes analytics, charts and advertising. Then it loads
 * the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Project.DataModel;
using Project.Model;

namespace Project.Scene 
{
	public class InitScene : MonoBehaviour
	{
		#region プライベートメソッド
		private void Start()
		{
			Input.multiTouchEnabled = true;
			this.SetTargetFrameRate(60);
			this.InitDatabase();
            Analytics.Instance.Init(SelviTix.SystemInfo.GetGroup(1).ToString());
			Chart.Init((int)SelviTix.SystemInfo.GetGroup(1));
			Analytics.Instance.Total_User_Count();
			Advertising.Instance.Init();
			
			SoundSystem.isOn = SoundSystem.isOn;
			
			this.StartGame();
		}
		private void SetTargetFrameRate(int targetFrameRate)
		{
			UnityEngine.Application.targetFrameRate = targetFrameRate;
		}
        private void InitDatabase()
        {
            // Development builds and the editor connect to a separate database file from release
            // builds, so their saved data stays apart.
            if (Debug.isDebugBuild)
            {
                Database.Connect("editor-database.db");
            }
            else
            {
                Database.Connect("database.db");
            }
        }
        private void StartGame()
		{
            Debug.Log("start game");

			SceneManager.LoadScene("GamePlay");

            // LoadScene finishes on the next frame, so this ad request runs while the boot scene
            // is still active.
            Advertising.Instance.ShowStageAd();
        }
        #endregion
    }
}
