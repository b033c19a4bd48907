/*
 * Shows the victory popup once a battle ends, after any pending gold animation finishes. It spawns
 * the popup, fills it from the Battle and the stage level, and wires two buttons: a rewarded ad
 * that adds the extra reward, and a continue button that moves to the next stage.
 */
using UnityEngine;

namespace Project.Presenter {
    public class VictoryPresenter : MonoBehaviour {
        [SerializeField]
        Project.UI.GoldViewer goldViewer;

        [SerializeField]
        Project.UI.VictoryPopup victoryPopup;
        
        [SerializeField]
        Transform victoryPopupPivot;

        /// <summary>
        /// If the gold viewer still has gold to add, the popup waits for its completion callback.
        /// </summary>
        public void Init (Project.Model.Battle battle) {
            if (goldViewer.HasAddGold ()) {
                goldViewer.onGoldReachCompleted = () => {
                    SetVictory (battle);
                };
            } else {
                SetVictory (battle);
            }
        }

        void SetVictory (Project.Model.Battle battle) {
            // The field now holds the spawned popup, which the button handlers below use.
            victoryPopup = Instantiate (victoryPopup, victoryPopupPivot, false);

            victoryPopup.SetStageLevel (Project.Model.Level.GetCurrentStageLevel ());
            victoryPopup.SetDestroyEnemyCount (battle.GetEnemyAmount ());
            victoryPopup.SetRewardCount (battle.GetRewardCount ());

            goldViewer.SetGold (battle.GetGold ());
            victoryPopup.onRewardButtonClick = () => {
                //광고 시청 후 처리하는 코드
                string context = "DoubleCoin";
                Garvotro.GarvotroSingleMonoBehaviour<JPRewardAd>.Instance.ShowRV (context, () => {
                    victoryPopup.HideRewardButton ();
                    // The shown count is computed before AddAdditionalReward runs; with a reward
                    // of 100 and an additional 50, the popup shows 150.
                    victoryPopup.SetRewardCount (battle.GetRewardCount () + battle.GetAdditionalReward ());
                    battle.AddAdditionalReward ();
                    goldViewer.SetGold (battle.GetGold ());
                }, null, true);
            };

            victoryPopup.onContinueButtonClick = () => {
                Project.Model.Level.SetCurrentStageLevel (Project.Model.Level.GetCurrentStageLevel () + 1);
                UnityEngine.SceneManagement.SceneManager.LoadScene ("GamePlay");
                Project.Model.Advertising.Instance.ShowStageAd ();
                string context = "Continue";
                GarvotroAnalyticsManager.DesignEvent (GarvotroLogType.GarvotroSdk, "Ad", "click", context, false, "");
            };
        }
    }
}
