/*
 * Connects a Battle model to a BattleView. PrepareBattle creates the battle for the current stage
 * level and shows its gold and enemy counts. StartBattle then wires the battle's callbacks so
 * enemy deaths, rewards, shield use and the outcome update the view. SetView and PrepareBattle
 * must run before the other methods, since each of them dereferences view or battle. The victory
 * and defeat callbacks clear themselves on first use, and ContinueBattle restores them once the
 * continue ends.
 */
using Project.Model;
using Project.View;
using UnityEngine;
using static Project.Model.HeroController;

namespace Project.Presenter {
    public class BattlePresenter {
        private BattleView view;
        private Battle battle;

        public void SetView(BattleView view) {
            this.view = view;
        }

        public void PrepareBattle() {
            battle = new Battle();
            battle.PrepareBattle(Level.GetCurrentStageLevel());

            view.SetGold(battle.GetGold());
            view.SetEnemyCount(battle.GetEnemyCount(), battle.GetEnemyAmount());
        }

        public void StartBattle() {            
            battle.StartBattle();
            battle.onEnemyDead = OnEnemyDead;
            battle.onTakeReward = view.SetReward;
            battle.onUseShield = () => view.SetShieldVisible(false);
            battle.onVictory = () => SetBattleResult(true);
            battle.onDefeat = () => SetBattleResult(false);

            ItemStore.UnuseItem();
        }

        public void ContinueBattle() {
            // SetBattleResult nulled the victory and defeat handlers, so they are re-armed only
            // here, when the continue ends and the time scale is back at 1.
            battle.onContinueEnd = () => {
                Time.timeScale = 1f;
                view.SetContinue();
                battle.onVictory = () => SetBattleResult(true);
                battle.onDefeat = () => SetBattleResult(false);
            };
            battle.ContinueBattle();
        }

        public void RetryBattle() {
            battle.RetryBattle();
        }

        public void HeroMove(Vector3 direction) {
            // The input's y becomes the world z axis and world y is fixed at 0, so the hero moves
            // on the ground plane; for example (0.5, 1, 0) becomes (0.5, 0, 1).
            battle.HeroController.Move(new Vector3(direction.x, 0, direction.y));
        }

        public int GetGold() {
            return battle.GetGold();
        }

        private void OnEnemyDead() {
            view.SetEnemyCount(battle.GetEnemyCount(), battle.GetEnemyAmount());
        }

        /// <summary>
        /// Both outcome callbacks are nulled first, so whichever of victory or defeat fires first
        /// is the one shown, and the other is ignored until ContinueBattle re-arms them.
        /// </summary>
        private void SetBattleResult(bool result) {
            // 리전트 슈터 처럼 한스테이지에 승리와 실패가 동시에 발생하는 경우가 존재.
            battle.onVictory = null;
            battle.onDefeat = null;

            if (result) {
                JoypacAdManager.Instance.StartTimeCount();
                battle.HeroController.Victory();
                view.SetVictory(battle);
            }
            else {
                view.SetDefeat(battle.BattleCount);
            }
        }
    }
}
