/*
 * Drives the upgrade screen. Start creates one HeroUpgrader, and every presenter and the reward
 * button share it. Selecting a tab hides the buy buttons and all four presenters, then shows and
 * initializes the presenter for that index; index 0 goes back to the GamePlay scene. The first tab
 * comes from Intent.selectedUpgradeId, which the gameplay scene sets before loading this one.
 */
using UnityEngine;
using UnityEngine.UI;
using Project.Model;
using Project.Presenter;
using Project.UI;
using UnityEngine.SceneManagement;
using Project.Application.Advertisements;

namespace Project.Scene {
	public class Upgrade : MonoBehaviour
	{
		#region フィールド
		[Header("UI")]
		[SerializeField]
		private UpgradeToggleGroup upgradeToggleGroup;
		[SerializeField]
		private UpgradeHeroViewer upgradeHeroViewer;
		[SerializeField]
		private AdAlertPopup adAlertPopup;
		[SerializeField]
		private Button rewardButton;
		[SerializeField]
		private UpgradeBuyButtonGroup upgradeBuyButtonGroup;

		[Header("Presenter")]
		[SerializeField]
		private UpgradeSkillPresenter upgradeSkillPresenter;
		[SerializeField]
		private UpgradeDragonPresenter upgradeDragonPresenter;
		[SerializeField]
		private UpgradePetPresenter upgradePetPresenter;
		[SerializeField]
		private UpgradeMagicPresenter upgradeBreathPresenter;

		#endregion

		#region プライベートメソッド
		private void Start()
        {
			var heroUpgrader = new Project.Model.HeroUpgrader();
			
			this.upgradeHeroViewer.SetDragon(heroUpgrader.UseDragonId);

			// This handler has to be assigned before the Select call further down, because Select
			// invokes onSelect at once.
			this.upgradeToggleGroup.onSelect = (index) =>
			{
				if(index == 0)
				{
					SceneManager.LoadScene("GamePlay");
					return;
				}
				// Everything is hidden first so that only the presenter chosen below stays
				// visible; an index outside 1 to 4 leaves all of them hidden.
				this.upgradeBuyButtonGroup.SetButtonVisibleAll(false);
				this.upgradeSkillPresenter.SetVisible(false);
				this.upgradeDragonPresenter.SetVisible(false);
				this.upgradePetPresenter.SetVisible(false);
				this.upgradeBreathPresenter.SetVisible(false);
				switch (index)
				{
					case 1:
						this.upgradeSkillPresenter.SetVisible(true);
						this.upgradeSkillPresenter.Init(heroUpgrader);
						// The reward button is shown only while some skill is still missing, and
						// the ad impression event is logged in the same case. The dragon and magic
						// tabs follow the same pattern, and the pet tab always hides the button.
						this.rewardButton.gameObject.SetActive(!heroUpgrader.HasSkillAll());
						if(!(heroUpgrader.HasSkillAll()))
						{
							string designEvent = "Coin";
							JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																				"Ad",
																				"impression",
																				designEvent,
																				false,
																				"");
                        }										
						break;

					case 2:
						this.upgradeDragonPresenter.SetVisible(true);
						this.upgradeDragonPresenter.Init(heroUpgrader);
						this.rewardButton.gameObject.SetActive(!heroUpgrader.HasDragonAll());

						if (!(heroUpgrader.HasDragonAll()))
						{
							string designEvent = "Coin";
							JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																				"Ad",
																				"impression",
																				designEvent,
																				false,
																				"");
						}
						break;

					case 3:
						this.upgradePetPresenter.SetVisible(true);
						this.upgradePetPresenter.Init(heroUpgrader);
						this.rewardButton.gameObject.SetActive(false);
						break;

					case 4:
						this.upgradeBreathPresenter.SetVisible(true);
						this.upgradeBreathPresenter.Init(heroUpgrader);
						this.rewardButton.gameObject.SetActive(!heroUpgrader.HasMagicAll());

						if (!(heroUpgrader.HasMagicAll()))
						{
							string designEvent = "Coin";
							JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk,
																				"Ad",
																				"impression",
																				designEvent,
																				false,
																				"");
						}
						break;
				}
			
			};



			// Runs after onSelect is assigned, so the stored tab is displayed at once; a stored
			// index of 0 loads GamePlay again straight away.
			this.upgradeToggleGroup.Select(Intent.selectedUpgradeId);
			this.SetRewardButton(heroUpgrader);


			Advertising.Instance.onRewardAdFailed = () =>
			{
				this.adAlertPopup.onDown = () =>
				{
					this.adAlertPopup.SetVisible(false);
				};
				this.adAlertPopup.SetAdIsLoadingMessage();
				this.adAlertPopup.SetVisible(true);
			};
		}
		
		/// <summary>
		/// Each call adds one more listener. The lambda captures the shared upgrader, so a finished
		/// rewarded ad credits the same instance the presenters read.
		/// </summary>
		private void SetRewardButton(Model.HeroUpgrader heroUpgrader)
		{
			this.rewardButton.onClick.AddListener(
				() =>
				{
					string placementId = "Coin";
                    Joypac.JoypacSingleMonoBehaviour<JPRewardAd>.Instance.ShowRV(placementId,
						new UnityEngine.Events.UnityAction(() => { heroUpgrader.AddReward(); })
					);
				}
			);
		}
        #endregion
    }
}
