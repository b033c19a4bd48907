/*
 * Sets up the gameplay scene when it starts. It applies the camera field of view from the Config
 * resource and initializes the option, battle and start views. It wires the start view's start
 * event to begin the battle, and makes a failed rewarded ad show the alert popup. Choosing an
 * upgrade tab stores its index in Intent.selectedUpgradeId and loads the Upgrade scene, which
 * reads that index back to pick its first tab.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Project.Application.Advertisements;
using Project.Model;
using Project.Presenter;
using Project.UI;
using Project.View;

namespace Project.Scene {
	public class GamePlayScene : MonoBehaviour
	{
		#region フィールド
		[SerializeField]
		private UpgradeToggleGroup upgradeToggleGroup;
		[SerializeField]
		private OptionView optionView;
		[SerializeField]
		private StartView startView;
		[SerializeField]
		private BattleView battleView;
		[SerializeField]
		private NoadsPresenter noadsPresenter;
	
		[SerializeField]
		private AdAlertPopup adAlertPopup;

		#endregion

		#region プライベートメソッド
		private void Start()
		{
			var config = Resources.Load<Model.Config>("Config");

			Camera.main.fieldOfView = config.cameraView;

			this.SetUpgradeToggleGroup();

			this.optionView.Init();

			this.battleView.Init();
			// PrepareBattle runs before startView.Init and before onStart is hooked, so the battle
			// is ready before any start can call StartBattle.
			this.battleView.PrepareBattle();
			this.startView.Init();

			this.startView.onStart = () =>
			{
				this.battleView.StartBattle();
			};

			// Assigning replaces any earlier handler; the Upgrade scene assigns the same property,
			// so the scene that loaded last owns it.
			Advertising.Instance.onRewardAdFailed = () =>
			{
				this.adAlertPopup.onDown = () =>
				{
					this.adAlertPopup.SetVisible(false);
				};
				this.adAlertPopup.SetAdIsLoadingMessage();
				this.adAlertPopup.SetVisible(true);
			};

			VictoryAdLoadService.LoadAd();

			InAppReview.ShowReviewPopup(Model.Level.GetCurrentStageLevel());

			System.GC.Collect();
		}

		private void SetUpgradeToggleGroup()
		{
			this.upgradeToggleGroup.onSelect = (index) =>
			{
				Intent.selectedUpgradeId = index;
				SceneManager.LoadScene("Upgrade");
			};
			
		}
        #endregion
    }
}
