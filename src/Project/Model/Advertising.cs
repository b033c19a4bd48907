using System;
using Project.DataModel;
using UnityEngine;

namespace Project.Model
{
    public class Advertising : MonoBehaviour
    {
        #region SINGLETON

        static Advertising instance;

        public static Advertising Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject().AddComponent<Advertising>();
                    DontDestroyOnLoad(instance.gameObject);
                    instance.name = typeof(Advertising).Name;
                }
                return instance;
            }
        }

        #endregion

        public Action onRewardAdFailed;

        int interTime;
        int interStartStageLevel;
        int interEndStageLevel;
        int interStageCount;
        float lastInterstitialTime = float.NegativeInfinity;

        /// <summary>
        /// 광고 차트의 전면 광고 규칙을 읽어 둡니다
        /// </summary>
        public void Init()
        {
            interTime = Chart.GetAdsInterstitialTime();
            interStartStageLevel = Chart.GetAdsInterstitialStartStageLevel();
            interEndStageLevel = Chart.GetAdsInterstitialEndStageLevel();
            interStageCount = Chart.GetAdsInterstitialStageCount();
        }

        /// <summary>
        /// 스테이지 전면 광고: 차트의 시작~끝 스테이지 안에서 Inter_Stage_Count 스테이지마다, 마지막 광고로부터 Inter_Time 초가 지났을 때
        /// </summary>
        public void ShowStageAd()
        {
            int stageLevel = Level.GetCurrentStageLevel();
            if (stageLevel < interStartStageLevel || interEndStageLevel < stageLevel) return;
            if ((stageLevel - interStartStageLevel) % interStageCount != 0) return;
            if (Time.time - lastInterstitialTime < interTime) return;

            ShowInterstitial();
        }

        /// <summary>
        /// 재시도 전면 광고
        /// </summary>
        public void ShowRetryStageAd()
        {
            ShowInterstitial();
        }

        /// <summary>
        /// 기술 업그레이드 보상형 광고: 시청을 마치면 onReward, 준비된 광고가 없으면 onRewardAdFailed
        /// </summary>
        /// <param name="onReward"></param>
        public void ShowSkillUpgradeAd(Action onReward)
        {
            bool ready = SDK.Instance.Video(AReward.ADStructure((success, value) =>
            {
                if (success)
                {
                    onReward();
                }
            }, AReward.ADtype.Vides, 0));

            if (!ready)
            {
                onRewardAdFailed?.Invoke();
            }
        }

        void ShowInterstitial()
        {
            // 광고 제거를 구매했으면 전면 광고를 보여주지 않습니다
            if (IAP.Instance.GetNoadsPurchased()) return;

            lastInterstitialTime = Time.time;
            SDK.Instance.Inters();
            Analytics.Instance.Interstitial_Count();
        }
    }
}
