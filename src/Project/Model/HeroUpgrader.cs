/*
 * Handles skill upgrades, dragon and magic unlocks, and pet upgrades. It reads levels, ownership
 * and ad counters from Database, caps and costs from Chart, and stage progress from Level. The
 * three skills (weapon, breath duration, breath cooldown) share one pattern: max level, current
 * level, cost type, cost, and a gold or ad upgrade method that rewrites one field of the hero
 * record. Dragons and magics unlock with gold (mode 0), with a required number of rewarded-ad
 * views (mode 1), or by reaching a stage (mode 2), and every successful unlock also equips the
 * item. Gold spending is announced through onGoldChanged, and ad-based dragon and magic purchases
 * report their outcome later through onPurchaseDragonByAd and onPurchaseMagicByAd.
 */
using Garvotro;
using Project.Table;
using Project.DataModel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Project.Model
{
    public class HeroUpgrader
    {
        /// <summary>
        /// Invoked directly with the stored balance after each gold change made in this class, so a
        /// listener must be assigned before AddReward or any gold upgrade or purchase is called.
        /// </summary>
        public System.Action<int> onGoldChanged;
        /// <summary>
        /// Receives true when an ad-based dragon purchase grants the dragon. Receives false when
        /// the dragon is already owned or when a watched ad only raised the view counter.
        /// </summary>
        public System.Action<bool> onPurchaseDragonByAd;
        /// <summary>
        /// Same meaning as onPurchaseDragonByAd, for magic purchases made with ads.
        /// </summary>
        public System.Action<bool> onPurchaseMagicByAd;

        /// <summary>
        /// 재화 얻기
        /// </summary>
        /// <returns></returns>
        public int GetGold()
        {
            return Database.GetGold();
        }
        /// <summary>
        /// 재화 얻기 (리워드 광고)
        /// </summary>
        public void AddReward()
        {
            // Adds a fixed 500 per reward, e.g. 1200 becomes 1700, and then reports the value read
            // back from Database.
            Database.SetGold(Database.GetGold() + 500);
            onGoldChanged(Database.GetGold());
        }

        /// <summary>
        /// 모든 기술이 최대레벨인 지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasSkillAll()
        {
            // The skills count as complete only when each of the three levels equals its chart
            // maximum.
            if (this.GetWeaponLevel() != this.GetWeaponMaxLevel()) return false;
            if (this.GetBreathDurationLevel() != this.GetBreathDurationMaxLevel()) return false;
            if (this.GetBreathCooldownLevel() != this.GetBreathCooldownMaxLevel()) return false;
            return true;
        }

        /// <summary>
        /// 업그레이드 할 수 있는 기술이 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasUpgradeableSkills()
        {
            // Returns true as soon as one of the three skills is below its cap and its next level
            // is affordable with the current gold.
            if (this.HasGoldToUpgradeWeapon()) return true;
            if (this.HasGoldToUpgradeBreathDuration()) return true;
            if (this.HasGoldToUpgradeBreathCooldown()) return true;
            return false;
        }

        /// <summary>
        /// 무기 업그레이드 비용을 지불할 재화가 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasGoldToUpgradeWeapon()
        {
            // Prices the next level (current + 1): level 3 of 10 compares the cost of level 4 with
            // gold. At the cap it returns false without reading gold or the cost.
            int weaponLevel = this.GetWeaponLevel();
            int weaponMaxLevel = this.GetWeaponMaxLevel();
            if (weaponLevel < weaponMaxLevel)
            {
                int gold = Database.GetGold();
                return this.GetWeaponUpgradeCost(weaponLevel + 1) <= gold;
            }
            return false;
        }

        /// <summary>
        /// 사용 시간 업그레이드 비용을 지불할 재화가 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasGoldToUpgradeBreathDuration()
        {
            // Same next-level rule as the weapon check, applied to Breath_Duration_Level and its
            // chart cap.
            int breathDurationLevel = this.GetBreathDurationLevel();
            int breathDurationMaxLevel = this.GetBreathDurationMaxLevel();
            if (breathDurationLevel < breathDurationMaxLevel)
            {
                int gold = Database.GetGold();
                return this.GetBreathDurationUpgradeCost(breathDurationLevel + 1) <= gold;
            }
            return false;
        }

        /// <summary>
        /// 재사용 대기시간 업그레이드 비용을 지불할 재화가 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasGoldToUpgradeBreathCooldown()
        {
            // Same next-level rule as the weapon check, applied to Breath_Cooldown_Level and its
            // chart cap.
            int breathCooldownLevel = this.GetBreathCooldownLevel();
            int breathCooldownMaxLevel = this.GetBreathCooldownMaxLevel();
            if (breathCooldownLevel < breathCooldownMaxLevel)
            {
                int gold = Database.GetGold();
                return this.GetBreathCooldownUpgradeCost(breathCooldownLevel + 1) <= gold;
            }
            return false;
        }

        /// <summary>
        /// 무기 업그레이드 최대 레벨을 가져옵니다
        /// </summary>
        /// <returns></returns>
        public int GetWeaponMaxLevel()
        {
            return Chart.GetWeaponMaxLevel();
        }
        /// <summary>
        /// 무기 레벨을 가져옵니다
        /// </summary>
        /// <returns></returns>
        public int GetWeaponLevel()
        {
            // Read from the persisted hero record on every call, so a level written by an upgrade
            // method shows up at once.
            return Database.GetHeroRecord().Weapon_Level;
        }
        /// <summary>
        /// 무기 업그레이드 비용 종류
        /// </summary>
        /// <param name="level"></param>
        /// <returns>0: 재화, 1: 광고</returns>
        public int GetWeaponUpgradeCostType(int level)
        {
            return Chart.GetWeaponUpgradeCostType(level);
        }
        /// <summary>
        /// Returns the cost of reaching the given level, not the level after it. The check methods
        /// therefore pass current level + 1.
        /// </summary>
        public int GetWeaponUpgradeCost(int level)
        {
            return Chart.GetWeaponUpgradeCost(level);
        }
        /// <summary>
        /// 재화로 무기를 업그레이드 합니다
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool UpgradeWeaponByGold(int level)
        {
            // level is the target level that will be stored, and the charge is the chart cost of
            // that level. For example, a cost of 40 with 100 gold leaves 60.
            int cost = this.GetWeaponUpgradeCost(level);
            int gold = Database.GetGold();
            // When gold is short, nothing is written, no event fires and false is returned.
            if (cost <= gold)
            {
                gold -= cost;
                // The new balance is saved and announced before the level is written.
                Database.SetGold(gold);
                onGoldChanged(Database.GetGold());

                // The hero record is read, changed in this one field, and written back as a whole.
                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Weapon_Level = level;
                Database.SetHeroRecord(heroRecord);

                // The new level is reported to analytics only after it has been stored.
                Analytics.Instance.Skill_Fire_Up_Count(level);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Nothing changes until the callback handed to ShowSkillUpgradeAd runs. It then sets the
        /// level without touching gold, logs it and calls onReward. If it never runs, the level
        /// stays as it was.
        /// </summary>
        public void UpgradeWeaponByAd(int level, System.Action onReward)
        {
            Advertising.Instance.ShowSkillUpgradeAd(() =>
            {
                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Weapon_Level = level;
                Database.SetHeroRecord(heroRecord);

                Analytics.Instance.Skill_Fire_Up_Count(level);

                onReward();
            });
        }
        
        public int GetBreathDurationMaxLevel()
        {
            return Chart.GetBreathDurationMaxLevel();
        }
        public int GetBreathDurationLevel()
        {
            return Database.GetHeroRecord().Breath_Duration_Level;
        }
        /// <summary>
        /// 사용 시간 업그레이드 비용 종류
        /// </summary>
        /// <param name="level"></param>
        /// <returns>0: 재화, 1: 광고</returns>
        public int GetBreathDurationUpgradeCostType(int level)
        {
            return Chart.GetBreathDurationUpgradeCostType(level);
        }
        public int GetBreathDurationUpgradeCost(int level)
        {
            return Chart.GetBreathDurationUpgradeCost(level);
        }
        /// <summary>
        /// Same flow as UpgradeWeaponByGold, but it charges the breath duration cost, writes
        /// Breath_Duration_Level and sends its own analytics event.
        /// </summary>
        public bool UpgradeBreathDurationByGold(int level)
        {
            int cost = this.GetBreathDurationUpgradeCost(level);
            int gold = Database.GetGold();
            if (cost <= gold)
            {
                gold -= cost;
                Database.SetGold(gold);
                onGoldChanged(Database.GetGold());

                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Breath_Duration_Level = level;
                Database.SetHeroRecord(heroRecord);

                Analytics.Instance.Skill_Breath_Duration_Up_Count(level);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Same ad flow as UpgradeWeaponByAd, writing Breath_Duration_Level instead of the weapon
        /// level.
        /// </summary>
        public void UpgradeBreathDurationByAd(int level, System.Action onReward)
        {
            Advertising.Instance.ShowSkillUpgradeAd(() =>
            {
                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Breath_Duration_Level = level;
                Database.SetHeroRecord(heroRecord);

                Analytics.Instance.Skill_Breath_Duration_Up_Count(level);

                onReward();
            });
        }

        public int GetBreathCooldownMaxLevel()
        {
            return Chart.GetBreathCooldownMaxLevel();
        }
        public int GetBreathCooldownLevel()
        {
            return Database.GetHeroRecord().Breath_Cooldown_Level;
        }
        /// <summary>
        /// 재사용 대기시간 업그레이드 비용 종류
        /// </summary>
        /// <param name="level"></param>
        /// <returns>0: 재화, 1: 광고</returns>
        public int GetBreathCooldownUpgradeCostType(int level)
        {
            return Chart.GetBreathCooldownUpgradeCostType(level);
        }
        public int GetBreathCooldownUpgradeCost(int level)
        {
            return Chart.GetBreathCooldownUpgradeCost(level);
        }
        /// <summary>
        /// Same flow as UpgradeWeaponByGold, but it charges the breath cooldown cost and writes
        /// Breath_Cooldown_Level.
        /// </summary>
        public bool UpgradeBreathCooldownByGold(int level)
        {
            int cost = this.GetBreathCooldownUpgradeCost(level);
            int gold = Database.GetGold();
            if (cost <= gold)
            {
                gold -= cost;
                Database.SetGold(gold);
                onGoldChanged(Database.GetGold());

                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Breath_Cooldown_Level = level;
                Database.SetHeroRecord(heroRecord);

                Analytics.Instance.Skill_Breath_Cooldown_Up_Count(level);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Same ad flow as UpgradeWeaponByAd, writing Breath_Cooldown_Level instead of the weapon
        /// level.
        /// </summary>
        public void UpgradeBreathCooldownByAd(int level, System.Action onReward)
        {
            Advertising.Instance.ShowSkillUpgradeAd(() =>
            {
                Project.Table.Hero heroRecord = Database.GetHeroRecord();
                heroRecord.Breath_Cooldown_Level = level;
                Database.SetHeroRecord(heroRecord);

                Analytics.Instance.Skill_Breath_Cooldown_Up_Count(level);

                onReward();
            });
        }

        /// <summary>
        /// 업그레이드 가능한 드래곤이 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasUpgradeableDragons()
        {
            // True when the scan in GetDragonUpgradeableIds finds at least one unowned dragon
            // whose unlock condition is currently met.
            return this.GetDragonUpgradeableIds().Length > 0;
        }
        /// <summary>
        /// 업그레이드가 가능한 드래곤 ids
        /// </summary>
        /// <returns></returns>
        public int[] GetDragonUpgradeableIds()
        {
            // Walks ids 0 to GetDragonAmount - 1 and collects each unowned dragon whose cost-mode
            // condition holds right now. Owned dragons and cost modes other than 0, 1 and 2 are
            // never listed.
            int dragonAmount = Chart.GetDragonAmount();
            List<int> upgradeables = new List<int>();

            for (int dragonId = 0; dragonId < dragonAmount; ++dragonId)
            {
                bool dragonPurchased = Database.GetDragonPurchased(dragonId);
                int costMode = Chart.GetDragonCostMode(dragonId);
                if (!dragonPurchased)
                {
                    if (costMode == 0) // 재화로 구매하는 Mode
                    {
                        if (this.HasGoldToUpgradeDragon(dragonId))
                        {
                            upgradeables.Add(dragonId);
                        }
                    }
                    else if (costMode == 1) // 광고로 구매하는 Mode
                    {
                        // Ad mode counts as ready only when the watched-ad count equals the chart
                        // requirement. For example, 3 of 3 is listed and 2 of 3 is not.
                        int dragonAdCount = Database.GetDragonAdCount(dragonId);
                        int dragonAdCost = Chart.GetDragonCost(dragonId, 1);
                        if (dragonAdCount == dragonAdCost)
                        {
                            upgradeables.Add(dragonId);
                        }
                    }
                    else if (costMode == 2) // 스테이지로 구매하는 Mode
                    {
                        // In stage mode the chart cost is a stage number, so cost 20 is ready at
                        // stage 20 or later.
                        int stageLevel = Level.GetCurrentStageLevel();
                        if (Chart.GetDragonCost(dragonId, 2) <= stageLevel)
                        {
                            upgradeables.Add(dragonId);
                        }
                    }
                }
            }

            return upgradeables.ToArray();
        }
        /// <summary>
        /// 드래곤 업그레이드 비용을 지불할 재화가 있는지 확인합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasGoldToUpgradeDragon(int id)
        {
            int gold = Database.GetGold();
            // Uses the mode-0 (gold) cost from the chart, whatever cost mode the dragon actually
            // has.
            return Chart.GetDragonCost(id, 0) <= gold;
        }
        public int UseDragonId
        {
            get
            {
                // The equipped dragon id is stored in the hero record, next to the skill levels.
                return Database.GetHeroRecord().Dragon_Id;
            }
        }
        /// <summary>
        /// 드래곤을 사용합니다
        /// </summary>
        /// <param name="id"></param>
        public void UseDragon(int id)
        {
            // Each purchase method calls this right after recording ownership, so a newly bought
            // dragon is equipped at once.
            Project.Table.Hero record = Database.GetHeroRecord();
            record.Dragon_Id = id;
            Database.SetHeroRecord(record);
        }
        /// <summary>
        /// 드래곤을 가지고 있는지 확인합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasDragon(int id)
        {
            return this.GetPurchaseDragonIds().Contains(id);
        }
        /// <summary>
        /// 모든 드래곤이 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasDragonAll()
        {
            // Complete only when the length of the owned list equals Constant.DRAGON_AMOUNT.
            return this.GetPurchaseDragonIds().Count == Constant.DRAGON_AMOUNT;
        }
        public List<int> GetPurchaseDragonIds()
        {
            return Database.GetPurchaseDragonIds();
        }
        /// <summary>
        /// 재화로 드래곤을 구매합니다
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cost"></param>
        /// <returns></returns>
        public bool PurchaseDragonByGold(int id, int cost)
        {
            // An already-owned id is rejected before any gold is read or spent.
            if (this.GetPurchaseDragonIds().Contains(id))
            {
                return false;
            }

            // The price is the caller's cost argument, not a chart lookup. For example, cost 300
            // with 250 gold returns false and changes nothing.
            int gold = Database.GetGold();
            if (cost <= gold)
            {
                Database.SetGold(gold - cost);
                onGoldChanged(Database.GetGold());

                // Ownership is recorded and the dragon equipped only after the gold has been
                // deducted and announced.
                Database.AddPurchaseDragon(id);
                this.UseDragon(id);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 광고로 드래곤을 구매합니다
        /// </summary>
        /// <param name="id"></param>
        public void PurchaseDragonByAd(int id)
        {
            // For an owned dragon, false is reported through the callback and no ad is shown.
            if (this.GetPurchaseDragonIds().Contains(id))
            {
                onPurchaseDragonByAd(false);
                return;
            }

            // Each call either shows one ad or completes the unlock. With a requirement of 2, the
            // first and second calls each show an ad and raise the count to 1 and then 2. The
            // third call finds 2 not below 2 and grants the dragon without an ad.
            int currentCount = Database.GetDragonAdCount(id);
            int neccessaryCount = Chart.GetDragonCost(id, 1);
            if (currentCount < neccessaryCount)
            {
                string placementId = "Dragon";
                // The reward callback records one view and reports false, because the unlock
                // itself happens on a later call.
                GarvotroSingleMonoBehaviour<JPRewardAd>.Instance.ShowRV(placementId, () =>
                {
                    Database.AddDragonAdCount(id);
                    onPurchaseDragonByAd(false);
                }, null, true);
            }
            else
            {
                Database.AddPurchaseDragon(id);
                this.UseDragon(id);
                onPurchaseDragonByAd(true);
            }
        }
        /// <summary>
        /// 스테이지 레벨로 드래곤을 구매합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool PurchaseDragonByStage(int id)
        {
            if (this.GetPurchaseDragonIds().Contains(id))
            {
                return false;
            }

            // A stage unlock uses the mode-2 chart cost as the required stage number, e.g. cost 15
            // needs stage 15 or later.
            int stageLevel = Level.GetCurrentStageLevel();
            if (Chart.GetDragonCost(id, 2) <= stageLevel)
            {
                Database.AddPurchaseDragon(id);
                this.UseDragon(id);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 드래곤 구매 비용
        /// </summary>
        /// <param name="id"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public int GetDragonCost(int id, int mode)
        {
            return Chart.GetDragonCost(id, mode);
        }
        /// <summary>
        /// 드래곤 구매 광고 횟수
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetDragonAdCount(int id)
        {
            return Database.GetDragonAdCount(id);
        }
        /// <summary>
        /// 현재 스테이지 레벨
        /// </summary>
        /// <returns></returns>
        public int GetCurrentStageLevel()
        {
            return Level.GetCurrentStageLevel();
        }

        public int UseBreathId
        {
            get
            {
                return Database.GetHeroRecord().Breath_Id;
            }
        }
        /// <summary>
        /// 브레스를 사용합니다
        /// </summary>
        /// <param name="id"></param>
        public void UseMagic(int id)
        {
            // The chosen magic is stored in the record's Breath_Id field, the same field that
            // UseBreathId reads.
            Project.Table.Hero record = Database.GetHeroRecord();
            record.Breath_Id = id;
            Database.SetHeroRecord(record);
        }
        /// <summary>
        /// 브레스를 가지고 있는지 확인합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasMagic(int id)
        {
            return this.GetPurchaseMagicIds().Contains(id);
        }
        /// <summary>
        /// 모든 브레스가 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasMagicAll()
        {
            // The total here comes from Chart.GetMagicAmount, while the dragon check uses a
            // constant.
            return this.GetPurchaseMagicIds().Count == Chart.GetMagicAmount();
        }
        /// <summary>
        /// 업그레이드 가능한 브레스가 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasUpgradeableMagics()
        {
            return this.GetMagicUpgradeableIds().Length > 0;
        }
        public List<int> GetPurchaseMagicIds()
        {
            return Database.GetPurchaseMagicIds();
        }
        /// <summary>
        /// 브레스 업그레이드 비용을 지불할 재화가 있는지 확인합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasGoldToUpgradeMagic(int id)
        {
            int gold = Database.GetGold();
            // Compares gold with the mode-0 (gold) chart cost for this magic.
            return Chart.GetMagicCost(id, 0) <= gold;
        }
        /// <summary>
        /// 재화로 브레스를 구매합니다
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cost"></param>
        /// <returns></returns>
        public bool PurchaseMagicByGold(int id, int cost)
        {
            if (this.GetPurchaseMagicIds().Contains(id))
            {
                return false;
            }

            // Same order as PurchaseDragonByGold: deduct, announce, record ownership, equip. It
            // then also logs the current stage and the magic id to analytics.
            int gold = Database.GetGold();
            if (cost <= gold)
            {
                Database.SetGold(gold - cost);
                onGoldChanged(Database.GetGold());
                Database.AddPurchaseMagic(id);
                this.UseMagic(id);

                Analytics.Instance.Magic_Coin(Level.GetCurrentStageLevel(), id);

                return true;
            }
            return false;
        }
        /// <summary>
        /// 광고로 브레스를 구매합니다
        /// </summary>
        /// <param name="id"></param>
        public void PurchaseMagicByAd(int id)
        {
            if (this.GetPurchaseMagicIds().Contains(id))
            {
                onPurchaseMagicByAd(false);
                return;
            }

            // Magic ad views are kept in the breath ad counters. The flow is the same
            // one-ad-per-call cycle as PurchaseDragonByAd, shown under the "Ultimates" placement.
            int currentCount = Database.GetBreathAdCount(id);
            int neccessaryCount = Chart.GetMagicCost(id, 1);
            if (currentCount < neccessaryCount)
            {
                string placementId = "Ultimates";
                GarvotroSingleMonoBehaviour<JPRewardAd>.Instance.ShowRV(placementId, () =>
                {
                    Database.AddBreathAdCount(id);
                    onPurchaseMagicByAd(false);
                }, null, true);
            }
            else
            {
                Database.AddPurchaseMagic(id);
                this.UseMagic(id);
                onPurchaseMagicByAd(true);
            }
        }
        /// <summary>
        /// 스테이지 레벨로 구매합니다
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool PurchaseMagicByStage(int id)
        {
            if (this.GetPurchaseMagicIds().Contains(id))
            {
                return false;
            }
            // Same stage rule as PurchaseDragonByStage, using the magic's mode-2 chart cost.
            int stageLevel = Level.GetCurrentStageLevel();
            if (Chart.GetMagicCost(id, 2) <= stageLevel)
            {
                Database.AddPurchaseMagic(id);
                this.UseMagic(id);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 브레스 구매 비용 종류
        /// </summary>
        /// <param name="id"></param>
        /// <returns>0: 재화, 1: 광고, 2: 스테이지</returns>
        public int GetMagicCostMode(int id)
        {
            return Chart.GetMagicCostMode(id);
        }
        /// <summary>
        /// 브레스 구매 비용
        /// </summary>
        /// <param name="id"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public int GetMagicCost(int id, int mode)
        {
            return Chart.GetMagicCost(id, mode);
        }
        /// <summary>
        /// 브레스 구매 광고 횟수
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetMagicAdCount(int id)
        {
            return Database.GetBreathAdCount(id);
        }
        /// <summary>
        /// 업그레이드가 가능한 브레스 ids
        /// </summary>
        /// <returns></returns>
        public int[] GetMagicUpgradeableIds()
        {
            // Mirrors GetDragonUpgradeableIds for magics, using the breath purchase flag, the
            // breath ad counter and the magic cost modes.
            int breathAmount = Chart.GetMagicAmount();
            List<int> upgradeables = new List<int>();

            for (int id = 0; id < breathAmount; ++id)
            {
                bool breathPurchased = Database.GetBreathPurchased(id);
                int costMode = Chart.GetMagicCostMode(id);
                if (!breathPurchased)
                {
                    if (costMode == 0)
                    {
                        if (this.HasGoldToUpgradeMagic(id))
                        {
                            upgradeables.Add(id);
                        }
                    }
                    else if (costMode == 1)
                    {
                        int breathAdCount = Database.GetBreathAdCount(id);
                        int breathAdCost = Chart.GetMagicCost(id, 1);
                        if (breathAdCount == breathAdCost)
                        {
                            upgradeables.Add(id);
                        }
                    }
                    else if (costMode == 2)
                    {
                        int stageLevel = Level.GetCurrentStageLevel();
                        if (Chart.GetMagicCost(id, 2) <= stageLevel)
                        {
                            upgradeables.Add(id);
                        }
                    }
                }
            }

            return upgradeables.ToArray();
        }

        /// <summary>
        /// 모든 펫이 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasPetAll()
        {
            // Compares the total number of owned pets with the chart's total pet amount.
            return Database.GetPurchasePetCount().Equals(Chart.GetPetAmount());
        }
        /// <summary>
        /// Per-id version of HasPetAll: compares the owned count recorded for this id with that
        /// id's chart amount.
        /// </summary>
        public bool HasPetAllById(int id)
        {
            return Database.GetPurchasePetCountById(id).Equals(Chart.GetPetAmountById(id));
        }

        /// <summary>
        /// 업그레이드 가능한 펫이 있는지 확인합니다
        /// </summary>
        /// <returns></returns>
        public bool HasUpgradablePets()
        {
            // The exact negation of HasPetAll: true whenever any pet is missing, whether or not it
            // can be paid for.
            return !Database.GetPurchasePetCount().Equals(Chart.GetPetAmount());
        }
        public string GetPetLabel(int id)
        {
            // Returns the id-th name from Enum.GetNames for PetLabel, so an id outside that array
            // throws.
            return System.Enum.GetNames(typeof(PetLabel))[id];
        }
        public int GetPetLevel(int id)
        {
            return Database.GetPurchasePetLevel(id);
        }
        public int GetPetNextLevel(int id)
        {
            // A pet at level 0 jumps to the chart's first level for its id. Otherwise the next
            // level is current + 1, so 3 gives 4.
            int petLevel = Database.GetPurchasePetLevel(id);
            if (petLevel == 0)
            {
                return Chart.GetPetFirstLevelById(id);
            }
            else
            {
                return petLevel + 1;
            }
        }
        /// <summary>
        /// 펫 업그레이드 비용 타입
        /// </summary>
        /// <param name="id"></param>
        /// <returns>0: Mediation</returns>
        public int GetPetUpgradeAdType(int id, int level)
        {
            return Chart.GetPetCostAdType(id, level);
        }
        /// <summary>
        /// 펫 업그레이드 시청한 광고 수
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetPetUpgradeAdCount(int id, int level)
        {
            return Database.GetPetAdCount(id, level);
        }
        /// <summary>
        /// 펫 업그레이드 필요한 광고 수
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetPetUpgradeAdAmount(int id, int level)
        {
            return Chart.GetPetCostAd(id, level);
        }
        /// <summary>
        /// 펫 업그레이드 비용
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetPetUpgradeCostGold(int id, int level)
        {
            return Chart.GetPetCostGold(id, level);
        }
        /// <summary>
        /// 광고로 펫을 업그레이드 합니다
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="onEnd"></param>
        public void UpgradePetByAd(int id, int level, int adType, System.Action onEnd)
        {
            // Only ad type 0 is handled. For any other type nothing happens, and onEnd is not
            // called.
            if (adType == 0)
            {
                UpgradePetByMediationAd(id, level, onEnd);
            }
        }
        /// <summary>
        /// 광고로 펫을 업그레이드 합니다
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="onEnd"></param>
        private void UpgradePetByMediationAd(int id, int level, System.Action onEnd)
        {
            string placementId = "Pet";

            // Each completed ad adds one view for this pet level. The pet is upgraded only on the
            // view that makes the count equal the requirement, so with a requirement of 3 the
            // third view upgrades it. onEnd runs after every view either way.
            GarvotroSingleMonoBehaviour<JPRewardAd>.Instance.ShowRV(placementId, () =>
            {
                Database.AddPetAdCount(id, level);

                int count = this.GetPetUpgradeAdCount(id, level);
                int need = this.GetPetUpgradeAdAmount(id, level);
                if (count.Equals(need))
                {
                    this.UpgradePet(id, level);
                }

                onEnd();
            }, null, true);
        }
        private void UpgradePet(int id, int level)
        {
            // Records the pet as owned at the given level and then logs the purchase.
            Database.AddPurchasePet(id, level);
            Analytics.Instance.Pet_Buy_Count(id, level);
        }
    }
}
