/*
 * Battle screen view that passes pad input to a BattlePresenter and shows gold, enemy count,
 * shield state, victory and the defeat popup. Init must run first, because it caches the main
 * camera and creates the presenter, which then updates the screen through the Set methods. Victory
 * and defeat both cut pad input. A defeat offers continue only when the battle count is 1.
 */
using UnityEngine;
using UnityEngine.UI;

using Project.Presenter;
using Project.UI;
using Project.Model;

namespace Project.View
{
    public class BattleView : MonoBehaviour
    {
        [SerializeField]
        private Button retryStageButton;

        [SerializeField]
        private HeroDirectionPad heroDirectionPad;

        [SerializeField]
        private GoldViewer goldViewer;

        [SerializeField]
        private EnemyCountViewer enemyCountViewer;

        [SerializeField]
        private ItemViewer itemViewer;

        [SerializeField]
        private VictoryPresenter victoryPresenter;

        [SerializeField]
        private DefeatPopup defeatPopup;

        [SerializeField]
        private Transform defeatPopupPivot;

        BattlePresenter presenter;
        Camera cam;

        public void Init()
        {
            cam = Camera.main;

            presenter = new BattlePresenter();
            presenter.SetView(this);
        }

        public void PrepareBattle()
        {
            retryStageButton.gameObject.SetActive(false);

            presenter.PrepareBattle();
        }

        public void StartBattle()
        {
            heroDirectionPad.SetInteractive(true);
            heroDirectionPad.onInput = presenter.HeroMove;
            // When the gold viewer raises onGoldReached, it resets its shown amount to whatever
            // the presenter reports.
            goldViewer.onGoldReached = () =>
            {
                goldViewer.ReGold(presenter.GetGold());
            };

            presenter.StartBattle();
        }

        public void SetGold(int gold)
        {
            goldViewer.SetGold(gold);
        }

        public void SetEnemyCount(int count, int amount)
        {
            enemyCountViewer.SetCount(count, amount);
        }

        public void SetReward(int gold, Vector3 position)
        {
            // The reward's world position becomes a screen point, so the viewer receives pixel
            // coordinates as the gold animation's start.
            goldViewer.AddGold(gold, cam.WorldToScreenPoint(position));
        }

        public void SetShieldVisible(bool visible)
        {
            itemViewer.SetShieldVisible(visible);
        }

        public void SetVictory(Battle battle)
        {
            BreakHeroDirectionPadInput();

            victoryPresenter.Init(battle);
        }

        public void SetDefeat(int battleCount)
        {
            BreakHeroDirectionPadInput();

            DefeatPopup popup = Instantiate(defeatPopup, defeatPopupPivot, false);

            // Continue is offered only when battleCount is 1; at 2 or more the popup closes its
            // continue option and leaves retry as the only choice.
            if(battleCount == 1)
            {
                popup.onContinueButtonClick = () =>
                {
                    presenter.ContinueBattle();
                };
                popup.StartTimer();
            }
            else
            {
                popup.CloseContinue();
            }

            popup.onRetryButtonClick = () =>
            {
                presenter.RetryBattle();

                string btn = "Retry";
                GarvotroAnalyticsManager.DesignEvent(GarvotroLogType.GarvotroSdk, "Ad", "click", btn, false, "");
            };

            // When the popup finishes by itself, it retries just as the retry button does, but
            // without the analytics event.
            popup.onComplete = () =>
            {
                presenter.RetryBattle();
            };
        }

        public void SetContinue()
        {
            // The popup is found by type, not kept from SetDefeat; if none exists,
            // FindObjectOfType returns null and reading gameObject throws.
            Destroy(FindObjectOfType<DefeatPopup>().gameObject);

            heroDirectionPad.SetInteractive(true);
            // The pad is bound again because BreakHeroDirectionPadInput cleared onInput at defeat.
            heroDirectionPad.onInput = presenter.HeroMove;
        }

        void BreakHeroDirectionPadInput()
        {
            // The callback is cleared first, so no move reaches the presenter even if the pad
            // still raises input.
            heroDirectionPad.onInput = null;
            heroDirectionPad.SetInteractive(false);
            heroDirectionPad.SetVisible(false);
        }
    }
}
