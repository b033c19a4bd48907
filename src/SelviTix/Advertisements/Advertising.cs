/*
 * Ad placements configured in the inspector. Advertising holds arrays of banner, interstitial and
 * rewarded entries and hands them out by index or as the first loaded one. Each entry keeps its
 * own loaded, shown and mute flags and only logs the ad calls it stands for. Init must run on an
 * entry before its id is set.
 */
using UnityEngine;
using System;

namespace SelviTix.Advertisements
{
    public class Advertising : MonoBehaviour
    {
        [SerializeField] private string sdkKey;
        
        [SerializeField] private Banner[] banners;
        [SerializeField] private Interstitial[] interstitials;
        [SerializeField] private Reward[] rewards;

        public bool IsLoaded { get; private set; }
        public Action onInit;

        /// <summary>
        /// This only logs; it does not call Init on any placement.
        /// </summary>
        public void Init ()
        {
            Debug.Log ($"Max.Init");
        }

        /// <summary>
        /// An index outside the inspector-configured array throws IndexOutOfRangeException, because
        /// no bounds check is done.
        /// </summary>
        public Banner FindBanner (int index)
        {
            return banners [index];
        }

        public Interstitial FindInterstitial (int index)
        {
            return interstitials [index];
        }

        /// <summary>
        /// Array.Find returns the first loaded entry in array order, or null when none is loaded,
        /// so callers must check for null.
        /// </summary>
        public Interstitial FindLoadedInterstitial ()
        {
            return Array.Find (interstitials, x => x.IsLoaded ());
        }

        public Reward FindReward (int index)
        {
            return rewards [index];
        }

        public Reward FindLoadedReward ()
        {
            return Array.Find (rewards, x => x.IsLoaded ());
        }
    }

    [Serializable]
    public class Banner
    {
        [SerializeField] private string googleId;
        [SerializeField] private string appleId;
        [SerializeField] private Color backgroundColor = Color.black;

        /// <summary>
        /// Init copies googleId into this field. Until then it is null, which interpolates as an
        /// empty id in the log lines.
        /// </summary>
        private string id;

        public System.Action<string> onLoaded;
        public System.Action<string, int> onLoadFailed;

        private bool isShowed;
        private bool mute;
        private bool isLoaded;

        public void Init ()
        {
            id = googleId;
        }

        public bool IsLoaded ()
        {
            return isLoaded;
        }

        /// <summary>
        /// The guards run in order: muted, not loaded, already shown. Any of them makes Show do
        /// nothing, so two calls log only once.
        /// </summary>
        public void Show ()
        {
            if (mute)
                return;

            if (!isLoaded)
                return;

            if (isShowed)
                return;

            Debug.Log ($"Max.ShowBanner({id})");
            isShowed = true;
        }

        public void Hide ()
        {
            if (isShowed)
            {
                Debug.Log ($"Max.HideBanner({id})");
                isShowed = false;
            }
        }

        /// <summary>
        /// Muting also hides a banner that is showing. Unmuting does not show it again, so the
        /// caller must call Show.
        /// </summary>
        public void SetMute (bool mute)
        {
            this.mute = mute;

            if (mute)
                Hide ();
        }
    }

    [Serializable]
    public class Interstitial
    {
        [SerializeField] private string googleId;
        [SerializeField] private string appleId;

        private string id;

        public System.Action<string> onLoaded;
        public System.Action<string, int> onLoadFailed;
        public System.Action<string> onDisplayed;
        public System.Action<string, int> onAdFailedToDisplay;
        public System.Action<string> onClicked;
        public System.Action<string> onHidden;

        private bool mute;
        private bool isLoaded;

        public void Init ()
        {
            id = googleId;
        }

        public bool IsLoaded ()
        {
            return isLoaded;
        }

        public void Show ()
        {
            if (mute)
                return;

            // isLoaded stays true after showing, so each repeated Show logs again.
            if (isLoaded)
            {
                Debug.Log ($"Max.ShowInterstitial(id={id}");
            }
        }

        public void SetMute (bool mute)
        {
            this.mute = mute;
        }

        /// <summary>
        /// This only sets isLoaded and raises no callback, whereas Reward.Load raises onLoaded.
        /// </summary>
        private void Load ()
        {
            Debug.Log ($"Max.LoadInterstitial(id={id}");
            isLoaded = true;
        }
    }

    [Serializable]
    public class Reward
    {
        [SerializeField] private string googleId;
        [SerializeField] private string appleId;

        private string id;

        public System.Action<string> onLoaded;
        public System.Action<string, int> onLoadFailed;
        public System.Action<string> onDisplayed;
        public System.Action<string, int> onAdFailedToDisplay;
        public System.Action<string> onClicked;
        public System.Action<string> onHidden;
        public System.Action<string> onRewardedAdReceivedReward;

        private bool isLoaded;

        public void Init ()
        {
            id = googleId;
        }

        public bool IsLoaded ()
        {
            return isLoaded;
        }

        /// <summary>
        /// Rewards have no mute flag, so Show is gated only by isLoaded.
        /// </summary>
        public void Show ()
        {
            if (isLoaded)
            {
                Debug.Log ($"Max.ShowRewardedAd(id={id}");
            }
        }
        
        private void Load ()
        {
            Debug.Log ($"Max.LoadRewardedAd(id={id}");
            // isLoaded is set before onLoaded is raised, so a listener that calls Show at once
            // sees the ad as loaded.
            isLoaded = true;
            onLoaded?.Invoke(id);
        }
    }
}
