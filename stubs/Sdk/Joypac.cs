// Stand-in for the Joypac ad and analytics SDK: singletons, rewarded and native ads, events and the review link, logged.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Joypac
{
    // The single instance of T, made on a new object on first use and kept across scenes.
    public class JoypacSingleMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    // A button component: its Button calls OnClick.
    public class JPButton : MonoBehaviour
    {
        protected virtual void Awake()
        {
            var button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(OnClick);
        }

        public virtual void OnClick()
        {
        }
    }

    public static class JoypacUtils
    {
        public static void OpenReviewURL()
        {
            Debug.Log("[Joypac] OpenReviewURL");
        }
    }
}

public enum JoypacLogType { JoypacSdk }

public static class JoypacAnalyticsManager
{
    public static void DesignEvent(JoypacLogType logType, string category, string action, string label, bool immediate = false, string extra = "")
    {
        Debug.Log($"[Joypac] DesignEvent {category}:{action}:{label} {immediate} {extra}");
    }
}

public class JoypacAdManager
{
    private static JoypacAdManager instance;
    private float timeCountStart;

    public static JoypacAdManager Instance => instance ?? (instance = new JoypacAdManager());

    // Starts counting the time from which the next interstitial is paced.
    public void StartTimeCount()
    {
        timeCountStart = Time.time;
        Debug.Log("[Joypac] StartTimeCount at " + timeCountStart);
    }
}

// A rewarded ad that always plays to its end: the reward comes some frames later, whatever the time scale.
public class JPRewardAd : Joypac.JoypacSingleMonoBehaviour<JPRewardAd>
{
    private const int AdFrames = 30;

    public void ShowRV(string placementId, UnityAction onReward)
    {
        ShowRV(placementId, onReward, null, false);
    }

    public void ShowRV(string placementId, UnityAction onReward, UnityAction onFail, bool showLoading)
    {
        Debug.Log("[JPRewardAd] ShowRV " + placementId);
        StartCoroutine(PlayAd(placementId, onReward));
    }

    private IEnumerator PlayAd(string placementId, UnityAction onReward)
    {
        for (int i = 0; i < AdFrames; i++) yield return null;
        Debug.Log("[JPRewardAd] rewarded " + placementId);
        onReward?.Invoke();
    }
}

public class NativeAd : MonoBehaviour
{
    public void ShowNativeAd()
    {
        Debug.Log("[NativeAd] ShowNativeAd " + name);
    }
}

public static class LogTool
{
    public static void DebugLog(string message)
    {
        Debug.Log(message);
    }
}
