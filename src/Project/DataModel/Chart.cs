using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Project.DataModel
{
    public class Chart
    {
        private static List<JsonData> items = new List<JsonData>();
        private static List<JsonData> ads = new List<JsonData>();
        private static List<JsonData> weapons = new List<JsonData>();
        private static List<JsonData> breathDurations = new List<JsonData>();
        private static List<JsonData> breathCooldowns = new List<JsonData>();
        private static List<JsonData> dragons = new List<JsonData>();
        private static List<JsonData> magics = new List<JsonData>();
        private static List<JsonData> pets = new List<JsonData>();
        private static List<JsonData> pet_wolfs = new List<JsonData>();
        private static List<JsonData> pet_cats = new List<JsonData>();
        private static List<JsonData> pet_dragons = new List<JsonData>();
        private static List<JsonData> pet_fireDragons = new List<JsonData>();
        private static List<JsonData> pet_dryads = new List<JsonData>();
        private static List<JsonData> pet_cloneDragons = new List<JsonData>();

        public static void Init(int adsGroup)
        {
            LoadItemChart();
            LoadAdsChart(adsGroup);
            LoadSkillChart();
            LoadDragonChart();
            LoadChart("Charts/MagicChart", magics);
            LoadChart("Charts/PetChart", pets);
            LoadChart("Charts/PetAdvenced/WolfChart", pet_wolfs);
            LoadChart("Charts/PetAdvenced/CatChart", pet_cats);
            LoadChart("Charts/PetAdvenced/BabyDragonChart", pet_dragons);
            LoadChart("Charts/PetAdvenced/FireDragonChart", pet_fireDragons);
            LoadChart("Charts/PetAdvenced/DryadChart", pet_dryads);
            LoadChart("Charts/PetAdvenced/CloneDragonChart", pet_cloneDragons);
        }

        /*************************************
        メソッド名    : GetItemChartGroupAmount
        概要        : アイテムチャートのグループ数を取得する
        引数        : なし
        戻り値       : チャートグループ数
        備考        : なし
        *************************************/
        public static int GetItemChartGroupAmount()
        {
            return items.Count;
        }

        /*************************************
        メソッド名    : GetItemBaseAmount
        概要        : ベース個数を取得する
        引数        : なし
        戻り値       : 個数
        備考        : なし
        *************************************/
        public static int GetItemBaseAmount()
        {
            foreach(var item in items)
            {
                return int.Parse(item["Base_Amount"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetItemMaxAmount
        概要        : 最大個数を取得する
        引数        : なし
        戻り値       : 個数
        備考        : なし
        *************************************/
        public static int GetItemMaxAmount()
        {
            foreach(var item in items)
            {
                return int.Parse(item["Max_Amount"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetAdsInterstitialTime
        概要        : インタースティシャル広告を表示する時間を取得する
        引数        : なし
        戻り値       : 表示時間
        備考        : 20=20秒ごと
        *************************************/
        public static int GetAdsInterstitialTime()
        {
            foreach (var interTime in ads)
            {
                return int.Parse(interTime["Inter_Time"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetAdsInterstitialStartStageLevel
        概要        : インタースティシャル広告を表示し始めるステージレベルを取得する
        引数        : なし
        戻り値       : 開始レベル
        備考        : なし
        *************************************/
        public static int GetAdsInterstitialStartStageLevel()
        {
            foreach (var startLevel in ads)
            {
                return int.Parse(startLevel["Inter_Start_Stage_Level"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetAdsInterstitialEndStageLevel
        概要        : インタースティシャル広告を表示し終わるステージレベルを取得する
        引数        : なし
        戻り値       : 終了レベル
        備考        : なし
        *************************************/
        public static int GetAdsInterstitialEndStageLevel()
        {
            foreach (var endLevel in ads)
            {
                return int.Parse(endLevel["Inter_End_Stage_Level"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetAdsInterstitialStageCount
        概要        : インタースティシャル広告を表ステージ数を取得する
        引数        : なし
        戻り値       : 表示ステージ数
        備考        : 5=ステージが5上がるたびに表示
        *************************************/
        public static int GetAdsInterstitialStageCount()
        {
            foreach (var stageCount in ads)
            {
                return int.Parse(stageCount["Inter_Stage_Count"].ToString());
            }

            return -1;
        }

        /*************************************
        メソッド名    : GetWeaponMaxLevel
        概要        : 武器の最大レベルを取得する
        引数        : なし
        戻り値       : レベル
        備考        : なし
        *************************************/
        public static int GetWeaponMaxLevel()
        {
            return weapons.Count;
        }

        /*************************************
        メソッド名    : GetWeaponUpgradeCostType
        概要        : 武器の強化コストタイプを取得する
        引数        : 取得するレベル
        戻り値       : コストタイプ
        備考        : 0=ゴールド、1=動画
        *************************************/
        public static int GetWeaponUpgradeCostType(int level)
        {
            return int.Parse(weapons[level - 1]["Cost_Type"].ToString());
        }

        /*************************************
        メソッド名    : GetWeaponUpgradeCost
        概要        : 武器の強化コストを取得する
        引数        : 取得するレベル
        戻り値       : 値段
        備考        : なし
        *************************************/
        public static int GetWeaponUpgradeCost(int level)
        {
            return int.Parse(weapons[level - 1]["Cost"].ToString());
        }

        /*************************************
        メソッド名    : GetBreathDurationMaxLevel
        概要        : 火炎持続時間の最大レベルを取得する
        引数        : なし
        戻り値       : レベル
        備考        : なし
        *************************************/
        public static int GetBreathDurationMaxLevel()
        {
            return breathDurations.Count;
        }

        /*************************************
        メソッド名    : GetBreathDurationUpgradeCostType
        概要        : 火炎持続時間の強化コストタイプを取得する
        引数        : 取得するレベル
        戻り値       : コストタイプ
        備考        : 0=ゴールド、1=動画
        *************************************/
        public static int GetBreathDurationUpgradeCostType(int level)
        {
            return int.Parse(breathDurations[level - 1]["Cost_Type"].ToString());
        }

        /*************************************
        メソッド名    : GetBreathDurationUpgradeCost
        概要        : 火炎持続時間の強化コストを取得する
        引数        : 取得するレベル
        戻り値       : 値段
        備考        : なし
        *************************************/
        public static int GetBreathDurationUpgradeCost(int level)
        {
            return int.Parse(breathDurations[level - 1]["Cost"].ToString());
        }

        /*************************************
        メソッド名    : GetBreathCooldownMaxLevel
        概要        : 火炎クールダウンの最大レベルを取得する
        引数        : なし
        戻り値       : レベル
        備考        : なし
        *************************************/
        public static int GetBreathCooldownMaxLevel()
        {
            return breathCooldowns.Count;
        }

        /*************************************
        メソッド名    : GetBreathCooldownUpgradeCostType
        概要        : 火炎クールダウンの強化コストタイプを取得する
        引数        : 取得するレベル
        戻り値       : コストタイプ
        備考        : 0=ゴールド、1=動画
        *************************************/
        public static int GetBreathCooldownUpgradeCostType(int level)
        {
            return int.Parse(breathCooldowns[level - 1]["Cost_Type"].ToString());
        }

        /*************************************
        メソッド名    : GetBreathCooldownUpgradeCost
        概要        : 火炎クールダウンの強化コストを取得する
        引数        : 取得するレベル
        戻り値       : 値段
        備考        : なし
        *************************************/
        public static int GetBreathCooldownUpgradeCost(int level)
        {
            return int.Parse(breathCooldowns[level - 1]["Cost"].ToString());
        }

        /*************************************
        メソッド名    : GetDragonAmount
        概要        : ドラゴンの量を取得する
        引数        : なし
        戻り値       : 量
        備考        : なし
        *************************************/
        public static int GetDragonAmount()
        {
            return dragons.Count;
        }

        /*************************************
        メソッド名    : GetDragonCostMode
        概要        : ゴールドで購入するか、動画を見るか、ステージで購入するかの判定を取得する
        引数        : ドラゴンのId
        戻り値       : 判定（0ゴールド,1動画,2ステージ,-1未解放）
        備考        : なし
        *************************************/
        public static int GetDragonCostMode(int id)
        {
            var chart = dragons.Find(x => int.Parse(x["Id"].ToString()) == id);

            if (chart["Cost_Gold"].ToString() != "0") return 0;
            if (chart["Cost_Ad"].ToString() != "0") return 1;
            if (chart["Cost_Stage"].ToString() != "0") return 2;

            return -1;
        }

        /*************************************
        メソッド名    : GetDragonCost
        概要        : ドラゴンの購入コストを取得する
        引数        : ドラゴンのId、判定（0ゴールド,1動画,2ステージ）
        戻り値       : コスト
        備考        : なし
        *************************************/
        public static int GetDragonCost(int id, int mode)
        {
            var chart = dragons.Find(x => int.Parse(x["Id"].ToString()) == id);

            string key = "";

            if (mode == 0) key = "Cost_Gold";
            else if (mode == 1) key = "Cost_Ad";
            else if (mode == 2) key = "Cost_Stage";

            return int.Parse(chart[key].ToString());
        }

        /*************************************
        メソッド名    : GetMagicAmount
        概要        : マジックの量を取得する
        引数        : なし
        戻り値       : 量
        備考        : なし
        *************************************/
        public static int GetMagicAmount()
        {
            return magics.Count;
        }

        /*************************************
        メソッド名    : GetMagicCostMode
        概要        : ゴールドで購入するか、動画を見るか、ステージで購入するかの判定を取得する
        引数        : マジックのId
        戻り値       : 判定（0ゴールド,1動画,2ステージ,-1未解放）
        備考        : なし
        *************************************/
        public static int GetMagicCostMode(int id)
        {
            var chart = magics.Find(x => int.Parse(x["Id"].ToString()) == id);

            if (chart["Cost_Gold"].ToString() != "0") return 0;
            if (chart["Cost_Ad"].ToString() != "0") return 1;
            if (chart["Cost_Stage"].ToString() != "0") return 2;

            return -1;
        }

        /*************************************
        メソッド名    : GetMagicCost
        概要        : マジックの購入コストを取得する
        引数        : マジックのId、判定（0ゴールド,1動画,2ステージ）
        戻り値       : コスト
        備考        : なし
        *************************************/
        public static int GetMagicCost(int id, int mode)
        {
            var chart = magics.Find(x => int.Parse(x["Id"].ToString()) == id);

            string key = "";
            
            if (mode == 0) key = "Cost_Gold";
            else if (mode == 1) key = "Cost_Ad";
            else if (mode == 2) key = "Cost_Stage";

            return int.Parse(chart[key].ToString());
        }

        /*************************************
        メソッド名    : GetPetAmount
        概要        : ペットの量を取得する
        引数        : なし
        戻り値       : 量
        備考        : なし
        *************************************/
        public static int GetPetAmount()
        {
            return pets.Count;
        }

        /*************************************
        メソッド名    : GetPetAmountById
        概要        : チャートから取得した指定のIdの数を取得する
        引数        : ペットのId
        戻り値       : 量
        備考        : なし
        *************************************/
        public static int GetPetAmountById(int id)
        {
            return pets.FindAll(x => int.Parse(x["Id"].ToString()).Equals(id)).Count;
        }

        /*************************************
        メソッド名    : GetPetFirstLevelById
        概要        : ペットの解放時のレベルを取得する
        引数        : ペットのid
        戻り値       : 解放レベル
        備考        : なし
        *************************************/
        public static int GetPetFirstLevelById(int id)
        {
            return int.Parse(pets.Find(x => int.Parse(x["Id"].ToString()).Equals(id))["Level"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCostGold
        概要        : ペットの購入ゴールドを取得する
        引数        : ペットのId、レベル
        戻り値       : ゴールド
        備考        : なし
        *************************************/
        public static int GetPetCostGold(int id, int level)
        {
            var chart = pets.Find(x => int.Parse(x["Id"].ToString()).Equals(id)
                && int.Parse(x["Level"].ToString()).Equals(level));

            return int.Parse(chart["Cost_Gold"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCostAdType
        概要        : ペットの動画を見る種類を取得する
        引数        : ペットのId、レベル
        戻り値       : 種類
        備考        : なし
        *************************************/
        public static int GetPetCostAdType(int id, int level)
        {
            var chart = pets.Find(x => int.Parse(x["Id"].ToString()).Equals(id)
                && int.Parse(x["Level"].ToString()).Equals(level));

            return int.Parse(chart["Cost_Ad_Type"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCostAd
        概要        : ペットの広告視聴回数を取得する
        引数        : ペットのId、レベル
        戻り値       : 回数
        備考        : なし
        *************************************/
        public static int GetPetCostAd(int id, int level)
        {
            var chart = pets.Find(x => int.Parse(x["Id"].ToString()).Equals(id)
                && int.Parse(x["Level"].ToString()).Equals(level));

            return int.Parse(chart["Cost_Ad"].ToString());
        }

        /*************************************
        メソッド名    : GetPetWolfAttackPoint
        概要        : 派生元データから指定したペットのダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Wolf
        *************************************/
        public static int GetPetWolfAttackPoint(int level)
        {
            return int.Parse(pet_wolfs.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetWolfAttackSpeed
        概要        : 派生元データから指定したペットの攻撃スピードを取得する
        引数        : レベル
        戻り値       : スピード
        備考        : 使用派生元 Wolf
        *************************************/
        public static float GetPetWolfAttackSpeed(int level)
        {
            return float.Parse(pet_wolfs.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Speed"].ToString());
        }

        /*************************************
        メソッド名    : GetPetWolfSkillRange
        概要        : 派生元データから指定したペットのスキルレンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 Wolf
        *************************************/
        public static float GetPetWolfSkillRange(int level)
        {
            return float.Parse(pet_wolfs.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Range"].ToString());
        }

        /*************************************
        メソッド名    : GetPetWolfSkillCooldown
        概要        : 派生元データから指定したペットのスキルクールダウンを取得する
        引数        : レベル
        戻り値       : クールダウン
        備考        : 使用派生元 Wolf
        *************************************/
        public static float GetPetWolfSkillCooldown(int level)
        {
            return float.Parse(pet_wolfs.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Cooldown"].ToString());
        }

        /*************************************
        メソッド名    : GetPetWolfSkillAttackPoint
        概要        : 派生元データから指定したペットのスキルダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Wolf
        *************************************/
        public static int GetPetWolfSkillAttackPoint(int level)
        {
            return int.Parse(pet_wolfs.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatAttackAmount
        概要        : 派生元データから指定したペットの攻撃の量を取得する
        引数        : レベル
        戻り値       : 量
        備考        : 使用派生元 Cat
        *************************************/
        public static int GetPetCatAttackAmount(int level)
        {
            return int.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Amount"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatAttackPoint
        概要        : 派生元データから指定したペットのダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Cat
        *************************************/
        public static int GetPetCatAttackPoint(int level)
        {
            return int.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatAttackSpeed
        概要        : 派生元データから指定したペットの攻撃スピードを取得する
        引数        : レベル
        戻り値       : スピード
        備考        : 使用派生元 Cat
        *************************************/
        public static float GetPetCatAttackSpeed(int level)
        {
            return float.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Speed"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatAttackRange
        概要        : 派生元データから指定したペットの攻撃レンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 Cat
        *************************************/
        public static float GetPetCatAttackRange(int level)
        {
            return float.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Range"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatSkillAttackAmount
        概要        : 派生元データから指定したペットのスキル攻撃の量を取得する
        引数        : レベル
        戻り値       : 量
        備考        : 使用派生元 Cat
        *************************************/
        public static int GetPetCatSkillAttackAmount(int level)
        {
            return int.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Attack_Amount"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatSkillAttackPoint
        概要        : 派生元データから指定したペットのスキルダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Cat
        *************************************/
        public static int GetPetCatSkillAttackPoint(int level)
        {
            return int.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatSkillRange
        概要        : 派生元データから指定したペットのスキルレンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 Cat
        *************************************/
        public static float GetPetCatSkillRange(int level)
        {
            return float.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Range"].ToString());
        }

        /*************************************
        メソッド名    : GetPetCatSkillCooldown
        概要        : 派生元データから指定したペットのスキルクールダウンを取得する
        引数        : レベル
        戻り値       : クールダウン
        備考        : 使用派生元 Cat
        *************************************/
        public static float GetPetCatSkillCooldown(int level)
        {
            return float.Parse(pet_cats.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Cooldown"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonAttackRange
        概要        : 派生元データから指定したペットの攻撃レンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 Dragon
        *************************************/
        public static float GetPetDragonAttackRange(int level)
        {
            return float.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Range"].ToString());
        }
        
        /*************************************
        メソッド名    : GetPetDragonAttackAmount
        概要        : 派生元データから指定したペットの攻撃の量を取得する
        引数        : レベル
        戻り値       : 量
        備考        : 使用派生元 Dragon
        *************************************/
        public static int GetPetDragonAttackAmount(int level)
        {
            return int.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Amount"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonAttackPoint
        概要        : 派生元データから指定したペットのダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Dragon
        *************************************/
        public static int GetPetDragonAttackPoint(int level)
        {
            return int.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonAttackSpeed
        概要        : 派生元データから指定したペットの攻撃スピードを取得する
        引数        : レベル
        戻り値       : スピード
        備考        : 使用派生元 Dragon
        *************************************/
        public static float GetPetDragonAttackSpeed(int level)
        {
            return float.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Speed"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonSkillAttackPoint
        概要        : 派生元データから指定したペットのスキルダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 Dragon
        *************************************/
        public static int GetPetDragonSkillAttackPoint(int level)
        {
            return int.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonSkillRange
        概要        : 派生元データから指定したペットのスキルレンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 Dragon
        *************************************/
        public static float GetPetDragonSkillRange(int level)
        {
            return float.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Range"].ToString());
        }

        /*************************************
        メソッド名    : GetPetDragonSkillCooldown
        概要        : 派生元データから指定したペットのスキルクールダウンを取得する
        引数        : レベル
        戻り値       : クールダウン
        備考        : 使用派生元 Dragon
        *************************************/
        public static float GetPetDragonSkillCooldown(int level)
        {
            return float.Parse(pet_dragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Cooldown"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonAttackPoint
        概要        : 派生元データから指定したペットのダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 FireDragon
        *************************************/
        public static int GetPetFireDragonAttackPoint(int level)
        {
            return int.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonAttackSpeed
        概要        : 派生元データから指定したペットの攻撃スピードを取得する
        引数        : レベル
        戻り値       : スピード
        備考        : 使用派生元 FireDragon
        *************************************/
        public static float GetPetFireDragonAttackSpeed(int level)
        {
            return float.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Attack_Speed"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonSkillRange
        概要        : 派生元データから指定したペットのスキルレンジを取得する
        引数        : レベル
        戻り値       : レンジ
        備考        : 使用派生元 FireDragon
        *************************************/
        public static float GetPetFireDragonSkillRange(int level)
        {
            return float.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Range"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonSkillCooldown
        概要        : 派生元データから指定したペットのスキルクールダウンを取得する
        引数        : レベル
        戻り値       : クールダウン
        備考        : 使用派生元 FireDragon
        *************************************/
        public static float GetPetFireDragonSkillCooldown(int level)
        {
            return float.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Cooldown"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonSkillAttackPoint
        概要        : 派生元データから指定したペットのスキルダメージを取得する
        引数        : レベル
        戻り値       : ダメージ
        備考        : 使用派生元 FireDragon
        *************************************/
        public static int GetPetFireDragonSkillAttackPoint(int level)
        {
            return int.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Attack_Point"].ToString());
        }

        /*************************************
        メソッド名    : GetPetFireDragonSkillDuration
        概要        : 派生元データから指定したペットのスキル効果持続時間を取得する
        引数        : レベル
        戻り値       : 効果時間
        備考        : 使用派生元 FireDragon
        *************************************/
        public static float GetPetFireDragonSkillDuration(int level)
        {
            return float.Parse(pet_fireDragons.Find(x => int.Parse(x["Level"].ToString()) == level)["Skill_Duration"].ToString());
        }

        /*************************************
        メソッド名    : FindPetDryadStat
        概要        : 派生元データからレベルに紐づくステータスを取得する
        引数        : レベルと取得するステータス名
        戻り値       : 取得するステータス名のレベルごとの値
        備考        : 使用派生元 Dryad
        *************************************/
        public static string FindPetDryadStat(int level, string statName)
        {
            return pet_dryads.Find(x => int.Parse(x["Level"].ToString()) == level)[statName].ToString();
        }

        /*************************************
        メソッド名    : FindPetCloneDragonStat
        概要        : 派生元データからレベルに紐づくステータスを取得する
        引数        : レベルと取得するステータス名
        戻り値       : 取得するステータス名のレベルごとの値
        備考        : 使用派生元 CloneDragon
        *************************************/
        public static string FindPetCloneDragonStat(int level, string statName)
        {
            return pet_cloneDragons.Find(x => int.Parse(x["Level"].ToString()) == level)[statName].ToString();
        }

        private static void LoadItemChart()
        {
            var json = JsonMapper.ToObject(Resources.Load("Charts/ItemChart").ToString());

            for (int i = 0; i < json.Count; i++)
            {
                if (json[i]["Platform"].ToString() != "google") continue;

                items.Add(json[i]);
            }
        }

        private static void LoadAdsChart(int group)
        {
            var json = JsonMapper.ToObject(Resources.Load("Charts/AdsChart").ToString());

            for (int i = 0; i < json.Count; i++)
            {
                if (json[i]["Platform"].ToString() != "google") continue;
                if (int.Parse(json[i]["Group"].ToString()) != group) continue;

                ads.Add(json[i]);
            }
        }

        private static void LoadSkillChart()
        {
            var json = JsonMapper.ToObject(Resources.Load("Charts/SkillChart").ToString());

            for (int i = 0; i < json.Count; i++)
            {
                var id = json[i]["Id"].ToString();

                if (id == "Weapon")
                {
                    weapons.Add(json[i]);
                }
                else if (id == "Breath_Duration")
                {
                    breathDurations.Add(json[i]);
                }
                else if (id == "Breath_Cooldown")
                {
                    breathCooldowns.Add(json[i]);
                }
            }
        }

        private static void LoadDragonChart()
        {
            var json = JsonMapper.ToObject(Resources.Load("Charts/DragonChart").ToString());

            for (int i = 0; i < json.Count; i++)
            {
                dragons.Add(json[i]);
            }
        }

        private static void LoadChart(string path, List<JsonData> jsonDatas)
        {
            var json = JsonMapper.ToObject(Resources.Load(path).ToString());

            for (int i = 0; i < json.Count; i++)
            {
                jsonDatas.Add(json[i]);
            }
        }
    }
}
