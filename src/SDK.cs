/*
 * Wraps MarReceive for the game and chooses between real Android ad calls and a debug path that
 * shows placeholder objects and fakes results. On Start it attaches MarReceive to its own object,
 * registers itself as the ad listener and reads the channel code. That code decides debug mode,
 * which native-ad calls are allowed and whether the contact and more-games objects appear. Video
 * queues each rewarded-video request and RewardVideo removes it when the result arrives, so
 * results match requests in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SDK
/// </summary>
public class SDK : ADListener
{
    public enum Honor { XIAOMI, OPPO, VIVO, HUAWEI, OTHER }
    public enum Video_ { fail, Finish }
    [Header("测试平台")] public Honor _honor = Honor.OPPO;
    [Header("是否登陆")] public bool isLogin = true;
    [Header("是否进行测试")] public bool isdebug;
    [Header("是否图形广告")] public bool isAd;
    /// <summary>
    /// In debug mode this picks the faked reward result: fail gives "0" and Finish gives "1".
    /// </summary>
    [Header("激励视频")] public Video_ video;
    [Header("-------提示文本路径,用/分级--------")] public string TipsPath = "Tips/Text";
    [Header("错误窗口")] public GameObject tips;
    [Header("ban广告")] public GameObject banner_;
    [Header("原生广告")] public GameObject native_;
    [Header("Inter广告")] public GameObject inter_;
    MarReceive marReceive;
    /// <summary>
    /// Pending reward requests, oldest first; each result handled by RewardVideo removes the oldest
    /// one.
    /// </summary>
    private Queue<AReward.ADData> RewardCallback = new Queue<AReward.ADData>();
    public static SDK Instance { get; private set; }
    public GameObject Tips { get => tips; set => tips = value; }
    /// <summary>
    /// Static, so the flags keep their values when one SDK replaces another, and openGame reads
    /// them through SDK.Instance.
    /// </summary>
    public static bool S_contact;
    public static bool S_openGame;

    public bool Contact { get => S_contact; set => S_contact = value; }
    public bool OpenGame { get => S_openGame; set => S_openGame = value; }








    /// <summary>
    /// The newest SDK wins: an older instance's whole GameObject is destroyed, including any
    /// MarReceive attached to it.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }
    }

    private void Start()
    {
        // Inspector values for isdebug and isLogin are overridden here, so debug mode is decided
        // only by the channel check below.
        isdebug = false;
        isLogin = true;
        // Adding MarReceive runs its Awake, which renames this object to "MarReceive" and keeps it
        // across scene loads.
        gameObject.AddComponent<MarReceive>();
        marInit(Instance);
        Tips.SetActive(false);

        if (marReceive == null)
        {
            marInit(Instance);
        }
        // Because isdebug was just cleared, the channel comes from the Android side; if that
        // returns DefHonor, debug mode turns on.
        AndroidHonor.Honornumber = isdebug ? AndroidHonor.DHonor((int)_honor) : marReceive.getChannelName();
        if (AndroidHonor.Honornumber == AndroidHonor.DefHonor || isdebug)
        {
            isdebug = true;
            Debug.Log("dordevan-----DeBug Mode：" + AndroidHonor.Honornumber);
            Debug.Log("SDK Start-----dordevan");
        }

        // Contact is off for two of the channel codes and on for all others, while OpenGame is on
        // for one code only.
        Contact = !(AndroidHonor.Honornumber == AndroidHonor.XIAOMI || AndroidHonor.Honornumber == AndroidHonor.HUAWEI);
        OpenGame = AndroidHonor.Honornumber == AndroidHonor.OPPO;
        /*联运设置*/
        openGame.Instance.SwitchOpenGame(OpenGame);
        Contanct.Instance.SwitchContanct(Contact);

    }
    private void OnEnable()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Unity reports the Android back key as Escape; channels that support it get the native
        // exit flow, and the others quit at once.
        if (Input.GetKeyUp(KeyCode.Escape))
            if (marReceive.isSupportExit())
                marReceive.Exit();
            else
                Application.Quit();
    }


    void marInit(ADListener adListener)
    {
        marReceive = GetComponent<MarReceive>();
        // Registers this SDK for ad callbacks, so reward results dispatched by Dowork reach
        // RewardVideo.
        marReceive.initADListener(adListener);
        if (marReceive.adListener == null)
        {
            Debug.Log("adListener is null");
        }
        if (marReceive == null)
        {
            Debug.Log("Error! MarReceive initialization failed");
        }
        else
        {
            marReceive.isgebug = isdebug;
            marReceive.isLogin = isLogin;
        }
    }
    /// <summary>
    /// banner广告
    /// </summary>
    /// <param name="code">请求Banner页广告显示类型.
    /// ·0 顶部banner
    /// ·1 底部banner
    /// ·2 关闭</param>
    public int Banner(string code = "0")
    {
        // In debug mode every code, "2" included, only shows the placeholder banner when isAd is
        // set, and it returns 100.
        if (isdebug)
        {
            if (isAd)
                banner_.SetActive(true);
            print("------------------------------------------------------------------------->Banner:" + code);
            return 100;
        }

        switch (code)
        {
            case "0":
            case "1":
                marReceive.ShowBanner(code);
                break;
            case "2":
                marReceive.HideBanner();
                break;
            default:
                // 200 marks an unknown code, and nothing is sent.
                return 200;
        }
        return 100;
    }
    /// <summary>
    /// 插屏广告
    /// </summary>
    public void Inters()
    {
        if (isdebug)
        {
            if (isAd)
                inter_.SetActive(true);
            print("------------------------------------------------------------------------->Inters");
            return;
        }

        // Invoke finds the method by name, so renaming intes breaks this call; the interstitial is
        // requested 0.8 seconds later.
        Invoke("intes", 0.8f);
    }

    protected void intes()
    {
        if (marReceive.getIntersFlag())
        {
            marReceive.ShowInters();
        }
    }
    /// <summary>
    /// 视频广告
    /// </summary>
    /// <param name="request"></param>
    public bool Video(AReward.ADData request)
    {
        if (isdebug)
        {
            print("------------------------------------------------------------------------->Vides");
            // The debug path queues the request and answers it at once: with video set to Finish,
            // RewardVideo receives "1" and the callback gets true.
            RewardCallback.Enqueue(request);
            RewardVideo(((int)video).ToString());
            return video == Video_.Finish;
        }

        if (marReceive.getVideoFlag())
        {
            // Queued before the ad is requested so that RewardVideo can find it when the result
            // arrives.
            RewardCallback.Enqueue(request);
            marReceive.ShowReward();
            return true;
        }
        else
        {
            // No ad is ready: nothing is queued and the caller gets false.
            AndroidToast("暂时没有获取到广告");
            return false;
        }
    }
    /// <summary>
    /// 接入更多游戏
    /// </summary>
    public void OpenMoreGame()
    {
        if (isdebug)
        {
            Debug.Log("------------------------------------------------------------------------->OpenMoreGame:更多游戏");
            return;
        }
        marReceive.OpenMoreGame();
    }
    /// <summary>
    /// 接入隐私协议
    /// </summary>
    public void OpenProtocol()
    {
        if (isdebug)
        {
            Debug.Log("------------------------------------------------------------------------->OpenProtocol:隐私协议");
            return;
        }
        marReceive.openProtocol();
    }
    /// <summary>
    /// 原生
    /// </summary>
    public bool NativeAd(string funname = "show")
    {
        // Only two channel codes use native ads; every other channel returns false, even in debug
        // mode.
        if (AndroidHonor.Honornumber != AndroidHonor.XIAOMI && AndroidHonor.Honornumber != AndroidHonor.OPPO)
            return false;
        if (isdebug)
        {
            if (isAd) native_.SetActive(true);
            Debug.Log("------------------------------------------------------------------------->原生:" + funname);
            return true;
        }

        switch (funname)
        {
            case "show":
                // show succeeds only when the activity reports a native ad ready; otherwise
                // control falls through to return false.
                if (marReceive.getBigNativeFlag())
                {
                    marReceive.showBigNative();
                    return true;
                }
                break;
            case "hide":
                marReceive.hideBigNative();
                return true;
            case "click":
                marReceive.checkBigNative();
                return true;
            default:
                return false;
        }

        return false;
    }

    public void AndroidToast(string info)//Toast提示 
    {
        // The in-game tips panel shows the text on its child named Text, and close hides it again
        // after 1.5 seconds.
        Tips.SetActive(true);
        tips.transform.Find("Text").gameObject.GetComponent<Text>().text = info;
        Invoke("close", 1.5f);
        if (isdebug) return;

        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");// 获取UnityPlayerActivity中当前activity的值

        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        // Android views must be created on the UI thread, so the Toast is built inside
        // runOnUiThread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            Toast.CallStatic<AndroidJavaObject>("makeText", currentActivity, info, Toast.GetStatic<int>("LENGTH_LONG")).Call("show");
        }));

    }
    void close()
    {
        Tips.SetActive(false);
    }

    /// <summary>
    /// 广告回调
    /// </summary>
    /// <param name="code">
    /// 0 为失败 1 为成功
    /// </param>
    public override void RewardVideo(string code)
    {
        if (code == "0")
        {
            AndroidToast("领取失败~ \n 视频中途退出。。。。。");
        }
        // Dequeue throws if no request is pending, so every result must follow a Video call; any
        // code other than "1", including "0", reports false.
        var request = RewardCallback.Dequeue();
        request.SuccessCallback?.Invoke(code == "1", request.OperValue);
    }
    /// <summary>
    /// Holds the current channel code and the known codes as strings; Honornumber is static, so
    /// every reader sees the value Start stored.
    /// </summary>
    private class AndroidHonor
    {
        private static string honornumber;

        public static string DefHonor
        {
            get { return "1000"; }
        }
        public static string Honornumber
        {
            get => honornumber;
            set => honornumber = value;
        }
        public static string XIAOMI
        {
            get { return "1005"; }
        }
        public static string OPPO
        {
            get { return "1007"; }
        }
        public static string VIVO
        {
            get { return "1008"; }
        }
        public static string HUAWEI
        {
            get { return "1012"; }
        }
        public static string OTHER
        {
            get { return "1238"; }
        }
        /// <summary>
        /// Maps an index of the Honor enum to its code; an index outside 0 to 4 falls back to the
        /// same code as index 1.
        /// </summary>
        public static string DHonor(int i)
        {
            switch (i)
            {
                case (int)Honor.XIAOMI: return XIAOMI;
                case (int)Honor.OPPO: return OPPO;
                case (int)Honor.VIVO: return VIVO;
                case (int)Honor.HUAWEI: return HUAWEI;
                case (int)Honor.OTHER: return OTHER;
                default: return OPPO;
            }
        }
    }





}
