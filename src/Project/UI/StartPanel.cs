/*
 * Start screen panel. A press of the start button calls OnStartButtonDown, which raises
 * onStartButtonDown only while the interactable flag is set. Every press logs two analytics events
 * whatever the flag says. SetStageLevel writes the stage number into a fixed label format.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class StartPanel : MonoBehaviour
	{
		#region イベント
		public Action onStartButtonDown;
		#endregion

		#region プロパティ

		#endregion

		#region フィールド
		[SerializeField]
		private Text stageLevelText;
		#endregion

		#region パブリックメソッド
		public void OnStartButtonDown()
		{
            // The flag is true by default; calling SetStartButtonInteractable(false) blocks the
            // event but not the logging below.
            if (this.startButtonInteractable)
            {
                this.onStartButtonDown();
            }


			string designEvent = "start";
			JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																"Basic",
																"click",
																designEvent,
																false,
																"");


			// The logged value is the current stage level as plain text, for example "7".
			string designEventStart = string.Format("{0}", Project.Model.Level.GetCurrentStageLevel());
			JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																"Basic",
																"enter",
																designEventStart,
																false,
																"");
		}

        public void SetStartButtonInteractable(bool interactable)
        {
            this.startButtonInteractable = interactable;
        }

		public void SetStageLevel(int level)
		{
            this.stageLevelText.text = string.Format("第{0}关", level);
		}
		#endregion

		#region プライベートメソッド
        private bool startButtonInteractable = true;
		#endregion
	}
}
