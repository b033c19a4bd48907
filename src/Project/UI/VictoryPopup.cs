/*
 * Victory screen that shows the stage level, the destroyed-enemy count and the reward. It forwards
 * reward and continue clicks through onRewardButtonClick and onContinueButtonClick. Awake wires
 * the buttons, logs a stage success event and an ad impression event, then shows the native ad
 * through the Native field. HideRewardButton lets the owner remove the reward option.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
	public class VictoryPopup : MonoBehaviour
	{
		#region イベント
		public Action onRewardButtonClick;
		public Action onContinueButtonClick;
        public NativeAd Native;

        #endregion

        #region プロパティ
        public GANativeAdWidget GANativeAdWidget { get { return this.gaNativeAdWidget; } }
		#endregion

		#region フィールド
		[SerializeField]
		private Text stageLevelText;
		[SerializeField]
		private Text enemyText;
		[SerializeField]
		private Text rewardText;
		[SerializeField]
		private GANativeAdWidget gaNativeAdWidget;
		[SerializeField]
		private Button rewardButton;
		[SerializeField]
		private Button continueButton;
		#endregion

		#region パブリックメソッド
		public void SetStageLevel(int level)
		{
			this.stageLevelText.text = string.Format("关卡 {0}", level);
		}
		public void SetDestroyEnemyCount(int count)
		{
			this.enemyText.text = string.Format("{0}", count);
		}

		public void SetRewardCount(int reward)
		{
			this.rewardText.text = string.Format("{0}", reward);
		}
		public void HideRewardButton()
		{
			this.rewardButton.gameObject.SetActive(false);
		}
		#endregion

		#region プライベートメソッド
		private void Awake()
		{

            LogTool.DebugLog ("Joypac:初始化native");
			Debug.Log("Joypac:初始化native");
			// This check only affects logging.
			if(this.Native != null)
            {
				Debug.Log("Joypac:初始化native true");
			}
			// The listeners call the actions without null checks, so both must be set before
			// either button is pressed.
			this.rewardButton.onClick.AddListener(() =>
			{
				this.onRewardButtonClick();
			});

			this.continueButton.onClick.AddListener(() =>
			{
				this.onContinueButtonClick();
			});

			// The success event carries the current stage number as text.
			string levelName = string.Format("{0}", Project.Model.Level.GetCurrentStageLevel());
			JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																"Basic",
																"success",
																levelName,
																false,
																"");

			string designEvent = "DoubleCoin";
			JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																"Ad",
																"impression",
																designEvent,
																false,
																"");
			// Native must be assigned before this Awake runs.
			this.Native.ShowNativeAd();
		}
		private void OnDestroy()
		{
		}
		
		#endregion
	}
}
