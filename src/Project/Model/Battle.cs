/*
 * Runs one stage's battle. PrepareBattle builds the map, obstacles, enemies and hero, and
 * StartBattle then hooks their callbacks, so it must come first. When EnemyManager empties the
 * battle ends in victory, and when the hero dies it ends in defeat. Both paths run StopBattle and
 * then Victory or Defeat, which report to Analytics and raise the public events. ContinueBattle
 * re-arms those hooks after a successful rewarded video, and TakeReward rolls random gold drops
 * that go straight into Database.
 */
using System;
using System.Collections.Generic;
using Project.DataModel;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Project.Model
{
    public class Battle
    {
        /// <summary>
        /// These events are invoked directly, with no null check, so the owner must assign them
        /// before the battle starts.
        /// </summary>
        public Action onEnemyDead;
        /// <summary>
        /// Receives the gold amount of one drop and the world position where it fell.
        /// </summary>
        public Action<int, Vector3> onTakeReward;
        public Action onUseShield;
        public Action onContinueEnd;
        public Action onVictory;
        public Action onDefeat;

        private Map map;
        private List<Obstacle> obstacles;

        /// <summary>
        /// Sum of all gold dropped in this battle; that gold has already been added to Database by
        /// TakeReward.
        /// </summary>
        private int rewardCount;

        private int rewardMultiple = 5;

        /// <summary>
        /// Static, so it survives the scene reload done by RetryBattle and can count retries across
        /// battles.
        /// </summary>
        public static int RetryCount { get; private set; }

        /// <summary>
        /// Goes up by one on StartBattle and again on each successful ContinueBattle.
        /// </summary>
        public int BattleCount { get; private set; }
        public HeroController HeroController { get; private set; }

        public int GetGold()
        {
            return Database.GetGold();
        }

        public int GetRewardCount()
        {
            return rewardCount;
        }

        /// <summary>
        /// Collected gold is already banked, so only (multiple − 1) times it is extra; with 30
        /// collected this returns 30 × 4 = 120, making the total 150, five times the drops.
        /// </summary>
        public int GetAdditionalReward()
        {
            return rewardCount * (rewardMultiple - 1);
        }

        /// <summary>
        /// Has no guard, so each call pays the extra gold again.
        /// </summary>
        public void AddAdditionalReward()
        {
            Database.SetGold(Database.GetGold() + GetAdditionalReward());
        }

        public int GetEnemyCount()
        {
            return EnemyManager.GetCount();
        }

        /// <summary>
        /// Counts every enemy ever added since the last Clear, dead ones included, while
        /// GetEnemyCount counts only those still listed.
        /// </summary>
        public int GetEnemyAmount()
        {
            return EnemyManager.GetTotalAmount();
        }

        public void PrepareBattle(int stageLevel)
        {
            // Empties the static registry first, so enemies from an earlier stage are not counted
            // in this one.
            EnemyManager.Clear();
            FinanceHelper.Instance.SetStarterGold(stageLevel);

            var mapLoader = new MapLoader();
            var obstacleLoader = new ObstacleLoader();
            var enemyLoader = new EnemyLoader();
            var heroLoader = new HeroLoader();

            map = mapLoader.LoadMap(stageLevel);
            map.BuildGrounds();
            map.BuildProps();
            map.BuildNavMesh();
            // Obstacles, enemies and hero are loaded only after the map is built, since each
            // loader reads its contents from the map.
            obstacles = obstacleLoader.LoadObstacles(map);
            enemyLoader.LoadEnemies(map);
            HeroController = heroLoader.LoadHero(map);
            HeroController.Hero.Init();
        }

        public void StartBattle()
        {
            Analytics.Instance.Stage_Start(Level.GetCurrentStageLevel());
            BattleCount += 1;
            EnemiesStartBattle(EnemyManager.GetEnemies());
            // Set after the enemies are initialised; the handler clears itself so that a later
            // empty list cannot raise a second victory.
            EnemyManager.onEmpty = () =>
            {
                onEnemyDead();
                StopBattle();
                Victory();
                EnemyManager.onEmpty = null;
            };
            foreach (var obstacle in obstacles) obstacle.StartBattle();
            HeroController.StartBattle();
            HeroController.Hero.onUseShield = () => { onUseShield(); };
            // The handler unhooks itself before stopping, so a repeated death event cannot trigger
            // Defeat twice.
            HeroController.onDead = () =>
            {
                HeroController.onDead = null;
                StopBattle();
                Defeat();
            };
        }

        public void ContinueBattle()
        {
            // Freezes game time while the video plays; the callback sets it back to 1 whether or
            // not the video succeeded.
            Time.timeScale = 0f;

            SDK.Instance.Video(AReward.ADStructure((success, value) =>
            {
                if (success)
                {
                    Analytics.Instance.Stage_Continue(Level.GetCurrentStageLevel());
                    BattleCount += 1;
                    // Drops the victory hook so that enemies removed while the hero resumes cannot
                    // end the battle before onResumeEnd hooks it again.
                    EnemyManager.onEmpty = null;
                    foreach (var enemy in EnemyManager.GetEnemies().ToArray())
                    {
                        enemy.onRewardOut = position => { TakeReward(position); };
                        // During the resume phase a death only raises onEnemyDead, with no reward
                        // roll, unlike the handler that SetEnemy installs.
                        enemy.onDead = () => { onEnemyDead(); };
                    }

                    HeroController.ResumeBattle();
                    HeroController.onResumeEnd = () =>
                    {
                        // If every enemy died while the hero was resuming, the battle goes
                        // straight to victory.
                        if (GetEnemyCount() == 0)
                        {
                            onEnemyDead();
                            StopBattle();
                            Victory();
                            return;
                        }

                        // Resumes the surviving enemies and then re-arms the defeat and victory
                        // hooks that StartBattle set up.
                        EnemiesContinueBattle(EnemyManager.GetEnemies().ToArray());
                        HeroController.onDead = () =>
                        {
                            HeroController.onDead = null;
                            StopBattle();
                            Defeat();
                        };
                        EnemyManager.onEmpty = () =>
                        {
                            onEnemyDead();
                            StopBattle();
                            Victory();
                            EnemyManager.onEmpty = null;
                        };
                    };
                    onContinueEnd();
                }

                Time.timeScale = 1f;
            }, AReward.ADtype.Vides, 0));
        }

        public void RetryBattle()
        {
            Analytics.Instance.Stage_Retry(Level.GetCurrentStageLevel());

            RetryCount += 1;

            // Retries count 1, 2, 3; on the third an ad is shown and the counter goes back to 0.
            if (RetryCount == 3)
            {
                Advertising.Instance.ShowRetryStageAd();
                RetryCount = 0;
            }

            // Reloads the whole gameplay scene rather than resetting this object.
            SceneManager.LoadScene("GamePlay");
        }

        private void EnemiesStartBattle(List<Enemy> enemies)
        {
            foreach (var enemy in enemies)
            {
                enemy.Init(false);
                SetEnemy(enemy);
            }
        }

        private void EnemiesContinueBattle(Enemy[] enemies)
        {
            foreach (var enemy in enemies)
            {
                // Skips enemies already destroyed, which Unity's bool conversion reports as false.
                if (!enemy) continue;
                enemy.Resume();
                SetEnemy(enemy);
            }
        }

        /// <summary>
        /// Both an enemy's reward-out event and its death roll a reward at its position, so every
        /// kill gets one drop chance.
        /// </summary>
        private void SetEnemy(Enemy enemy)
        {
            enemy.onRewardOut = position => { TakeReward(position); };
            enemy.onDead = () =>
            {
                TakeReward(enemy.transform.position);
                onEnemyDead();
            };
        }

        private void Victory()
        {
            Analytics.Instance.Stage_Clear(Level.GetCurrentStageLevel());
            onVictory();
        }

        private void Defeat()
        {
            Analytics.Instance.Stage_Fail(Level.GetCurrentStageLevel());
            onDefeat();
        }

        private void StopBattle()
        {
            // Zeroes the hero's magic power, then unhooks and pauses every remaining enemy so late
            // deaths raise no events or rewards.
            HeroController.Hero.GetMagic().SetPower(0f);

            foreach (var enemy in EnemyManager.GetEnemies().ToArray())
                if (enemy)
                {
                    enemy.onDead = null;
                    enemy.Pause();
                }

            foreach (var obstacle in obstacles) obstacle.StopBattle();
        }

        private void TakeReward(Vector3 position)
        {
            var probability = UnityEngine.Random.Range(0f, 1f);
            var dropsReward = false;

            // Drop chance falls as stages rise: 25% up to stage 30, 20% for stages 31–50, 15%
            // above. At stage 40 a roll of 0.18 drops gold and a roll of 0.22 does not.
            if (Level.GetCurrentStageLevel() <= 30)
                dropsReward = probability < 0.25f;
            else if (31 <= Level.GetCurrentStageLevel() && Level.GetCurrentStageLevel() <= 50)
                dropsReward = probability < 0.20f;
            else
                dropsReward = probability < 0.15f;

            if (dropsReward)
            {
                // The amount depends only on the stage level; it is added to rewardCount and to
                // the saved gold before listeners are told.
                int reward = FinanceHelper.Instance.GetRewardAtStageLevel(Level.GetCurrentStageLevel());
                rewardCount += reward;
                Database.SetGold(Database.GetGold() + reward);
                onTakeReward(reward, position);
            }
        }
    }
}
