/*
 * Relays messages between the game and the Android activity in both directions. Outgoing requests
 * all go through SendMessageToAndroid as an integer type from SendAndroid plus a string payload.
 * The flag and channel queries instead call named Java methods directly and return their answer at
 * once. Incoming text arrives at recieveMessageFromAndroid as JSON, is split into a FromAndroid
 * type and a msg string, and Dowork hands it to the listener registered through the matching init
 * method. Login callbacks are skipped when no LoginListener is set, but the other callbacks call
 * their listener directly, so it must be registered first.
 */
using LitJson;
using UnityEngine;

public class MarReceive : MonoBehaviour
{
    public bool isLogin;

    //Unity发送给android类型
    public class SendAndroid
    {
        /**
         * 初始化
         * */
        public const int InitSDK = 0;

        /**
         * 登陆
         * */
        public const int Login = 1;

        /**
         * 支付
         * */
        public const int Pay = 2;

        /**
         * 插屏视频
         * */
        public const int ShowInterVideo = 3;

        /**
         * banner广告
         * */
        public const int BannerAD = 4;
        /**
         * 奖励视频
         * */
        public const int ShowRewardedVideo = 5;

        /**
         * 兑换密保
         * */
        public const int Gift = 6;

        /**
         * 订单操作成功
         * */
        public const int payOK = 7;

        /**
         * 退出
         * */
        public const int Exit = 8;

        /// <summary>
        /// The SendAndroid codes go out as the first argument of the Java call in
        /// SendMessageToAndroid, so changing a value changes which request the Android side
        /// receives.
        /// </summary>
        public const int ShowSplash = 11;
        /**
            * 查询游戏资源
            * */
        public const int queryGameData = 12;
        public const int OpenMoment = 13;

        /**
         * 隐藏横幅
         * */
        public const int HideBanner = 14;
        //查询已缓存大原生
        public const int getBigNativeFlag = 15;
        //关闭大原生
        public const int hideBigNative = 16;
        //点击大原生
        public const int checkBigNative = 17;
        public const int OpenMoreGame = 18;
        //显示大原生
        public const int showBigNative = 19;
        //获取当前包APP的渠道
        public const int reqeustChannelValue = 20;
        //上报事件
        public const int reportPointEvent = 21;

        public const int getNavigatePasterFlag = 22;
        public const int showNavigatePaster = 23;
        public const int hideNavigatePaster = 24;
        public const int openProtocol = 25;
    }
    //  Android 发送给  Unity游戏类型
    public class FromAndroid
    {
        /**
         * 初始化SDK成功
         * */
        public const int InitSDKSuccessful = 0;//InitSDKSuccessful
        /**
         * 初始化SDK失败
         * */
        public const int InitSDKFail = 1;
        //LoginSuccess
        public const int LoginSuccess = 2;
        /**
         * 登录失败
         * */
        public const int LoginFail = 3;
        /**
         * 退出游戏
         * */
        public const int Exit = 4;
        /**
         * 支付成功
         * */
        public const int PayResult = 5;

        /**
         * 密保兑换
         * */
        public const int onRedeemResult = 6;

        /**
         * 是否跳转成功
         * */
        public const int onResult = 7;
        //token
        public const int onResourceResult = 8;
    }

    //打印调试类
    public bool isgebug = true;

    /// <summary>
    /// Set only by GetInstance, which looks the object up by name on every call; SDK keeps its own
    /// reference instead.
    /// </summary>
    public static MarReceive instance;

    /// <summary>
    /// Public so that SDK.marInit can check the registration took effect.
    /// </summary>
    public ADListener adListener;
    LoginListener loginListener;
    PayListener payListener;
    GiftListener giftListener;

    QueryGameDataListener queryGameDataListener;
    /**
     * 获取自身名柄
     * */
    public static MarReceive GetInstance()
    {
        // Works only after Awake has renamed the host object to "MarReceive"; if no such object is
        // active, Find returns null and GetComponent throws.
        instance = GameObject.Find("MarReceive").GetComponent<MarReceive>();
        return instance;
    }
    /**
     * 广告
     * */
    public void initADListener(ADListener adListener)
    {
        this.adListener = adListener;
    }

    /**
      * 登录
      * */
    public void initLoginListener(LoginListener loginListener)
    {
        this.loginListener = loginListener;
    }

    /**
     * 支付监听
     * */
    public void initPayListener(PayListener payListener)
    {
        this.payListener = payListener;
    }

    /**
     * 密保兑换
     * */
    public void initGiftListener(GiftListener giftListener)
    {
        this.giftListener = giftListener;
    }

    /**
    * 初始化游戏资源
    * */
    public void initQueryGameDataListener(QueryGameDataListener queryGameDataListener)
    {
        this.queryGameDataListener = queryGameDataListener;
    }

    private void Awake()
    {
        // The fixed name lets GetInstance find this object; it also renames whatever object this
        // component is added to, such as the SDK object.
        gameObject.name = "MarReceive";
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Expects a JSON object such as {"type":5,"msg":"..."}; msg must be a JSON string, so payloads
    /// that Dowork parses again, such as pay results, travel as JSON text inside it.
    /// </summary>
    public void recieveMessageFromAndroid(string data)
    {
        //---------------------------------   自定义通知Unity   ---------------
        JsonData DataToJs = JsonMapper.ToObject(new JsonReader(data));

        // The type is parsed from its text, so both 5 and "5" work; a missing key or a non-numeric
        // type throws here, and the message is never dispatched.
        int Type = int.Parse(DataToJs["type"].ToString());
        string msg = DataToJs["msg"].ToString();

        Dowork(Type, msg);
    }

    /// <summary>
    /// Public, so a message can also be dispatched without JSON; a type with no matching case
    /// passes through the switch with no effect.
    /// </summary>
    public void Dowork(int Type, string msg)
    {

        switch (Type)
        {
            case FromAndroid.InitSDKSuccessful:
                Debug.Log("Unity InitSDKSuccessful =================================" + " MSRSDK" +
                          " =============================== 调用成功");

                if (loginListener != null)
                {
                    loginListener.InitSDKSuccessful();
                }

                break;
            case FromAndroid.InitSDKFail:

                Debug.Log("Unity InitSDKFail =================================" + " MSRSDK" +
                          " =============================== 调用失败");
                if (loginListener != null)
                {
                    loginListener.InitSDKFail();
                }

                break;


            case FromAndroid.LoginSuccess:

                Debug.Log("Unity LoginSuccess=================================" + "MSRSDK" +
                          "===============================调用成功");

                if (loginListener != null)
                {
                    loginListener.LoginSuccess();
                }

                break;

            case FromAndroid.LoginFail:
                Debug.Log("Unity LoginFail====================================" + "MSRSDK" +
                          "===============================调用失败");
                if (loginListener != null)
                {
                    loginListener.LoginFail();
                }

                break;

            case FromAndroid.PayResult:
                {
                    // For pay results msg is itself JSON with payResult, productId and orderId;
                    // payResult is parsed from its text, so 1 and "1" both give 1.
                    JsonData DataToJs = JsonMapper.ToObject(new JsonReader(msg));

                    int payResult = int.Parse(DataToJs["payResult"].ToString());
                    string productId = DataToJs["productId"].ToString();
                    string orderId = DataToJs["orderId"].ToString();

                    // payListener must be registered through initPayListener before any pay result
                    // arrives.
                    payListener.PayResult(payResult, productId, orderId);
                }

                break;

            case FromAndroid.onRedeemResult:
                {
                    JsonData DataToJs = JsonMapper.ToObject(new JsonReader(msg));

                    // Unlike payResult, propNumber is cast straight from the JSON value, so it
                    // must arrive as a JSON integer and not as a quoted number.
                    int propNumber = (int)DataToJs["propNumber"];
                    string propType = DataToJs["propType"].ToString();
                    string Msg = DataToJs["msg"].ToString();

                    giftListener.onRedeemResult(propNumber, propType, Msg);

                }
                break;


            case FromAndroid.onResourceResult:
                {
                    {
                        // The whole msg string is handed over unparsed; its format is up to the
                        // QueryGameDataListener.
                        queryGameDataListener.onResourceResult(msg);
                    }
                }
                break;

            case FromAndroid.onResult:
                {
                    // Rewarded-video results arrive under onResult, and msg is the code string
                    // that SDK.RewardVideo reads, where "1" means success.
                    adListener.RewardVideo(msg);
                }
                break;
            // An exit message from the Android side is accepted, but nothing happens.
            case FromAndroid.Exit:
                {

                }
                break;
        }

    }

    /**
     *登入事件
     * */
    public void Login()
    {
        SendMessageToAndroid(SendAndroid.Login, "");
        Debug.Log("Unity调用登录");
    }

    /**
     *支付
     * Price: 价格
       ProductId: 商品ID，
       ProductName: 商品名字
       ProductDesc: 商品描述
     * */
    public void Pay(int Price, string ProductId, string ProductName, string ProductDesc)

    {
        // Builds one JSON object from the four arguments; for example Pay(600, "p1", "Gem",
        // "Pack") sends {"Price":600,"ProductId":"p1","ProductName":"Gem","ProductDesc":"Pack"}
        // with type Pay (2).
        JsonData DataToJs = new JsonData();
        {
            DataToJs["Price"] = Price;
            DataToJs["ProductId"] = ProductId;
            DataToJs["ProductName"] = ProductName;
            DataToJs["ProductDesc"] = ProductDesc;
        }
        string json = DataToJs.ToJson();

        SendMessageToAndroid(SendAndroid.Pay, json);
    }

    /*支付完成*/
    public void setPropDeliveredComplete(string orderId)
    {
        SendMessageToAndroid(SendAndroid.payOK, orderId);
    }

    /*密保兑换*/
    public void Gift(string msg)
    {
        SendMessageToAndroid(SendAndroid.Gift, msg);
    }

    /**
     * 加载banner广告
     * */
    public void ShowBanner(string msg)
    {
        // msg is the position code from SDK.Banner, "0" or "1", and is passed through unchanged as
        // the payload.
        SendMessageToAndroid(SendAndroid.BannerAD, msg);
    }

    public void HideBanner()
    {
        SendMessageToAndroid(SendAndroid.HideBanner, "");
    }

    /**
      * 加载开屏广告
      * */
    public void ShowSplash()
    {
        SendMessageToAndroid(SendAndroid.ShowSplash, "");
    }
    /**
 * 插屏广告
 * */
    public void ShowInters()
    {
        // Asks the activity whether an interstitial is ready and sends nothing if it is not;
        // SDK.intes checks the same flag before calling this.
        if (getIntersFlag())
            SendMessageToAndroid(SendAndroid.ShowInterVideo, "");
    }

    /**
    * 奖励视频广告
    * */
    public void ShowReward()
    {
        // Same guard for rewarded video; SDK.Video queues its reward request before calling this.
        if (getVideoFlag())
            SendMessageToAndroid(SendAndroid.ShowRewardedVideo, "");
    }

    /**
     * 退出游戏
     * */
    public void Exit()
    {
        SendMessageToAndroid(SendAndroid.Exit, "");
    }


    /**
     * 获取服务器资源
     * */

    public void queryGameData(string Url)
    {
        SendMessageToAndroid(SendAndroid.queryGameData, Url);
    }


    /**
     * 滑跳转论坛 
     * */
    public void Openforum()
    {
        SendMessageToAndroid(SendAndroid.OpenMoment, "");
    }

    // +-------------------大原生
    public bool getBigNativeFlag()
    {
        // Unlike the send methods, the flag queries call a named Java method on the current
        // activity and wait for its boolean answer, so the activity must define a method with
        // exactly that name.
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("getBigNativeFlag");
    }

    /*插屏*/
    public bool getIntersFlag()
    {
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("getIntersFlag");
    }
    /*视频*/
    public bool getVideoFlag()
    {
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("getVideoFlag");
    }

    public void showBigNative()
    {
        SendMessageToAndroid(SendAndroid.showBigNative, "");
    }
    public void hideBigNative()
    {
        SendMessageToAndroid(SendAndroid.hideBigNative, "");
    }
    public void checkBigNative()
    {
        SendMessageToAndroid(SendAndroid.checkBigNative, "");
    }

    public void OpenMoreGame()
    {
        SendMessageToAndroid(SendAndroid.OpenMoreGame, "");
    }
    public void openProtocol()
    {
        SendMessageToAndroid(SendAndroid.openProtocol, "");
    }
    public string getChannelName()
    {
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The Java method name is spelled reqeustChannelValue; the returned string is the channel
        // code that SDK compares with its AndroidHonor values.
        return Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("reqeustChannelValue");
    }

    public bool isSupportExit()
    {
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // SDK.Update uses this answer to decide whether the back key starts the Android exit flow
        // or quits at once.
        return Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("isSupportExit");
    }
    public void SendMessageToAndroid(int Type, string msg)
    {
        // Every outgoing request ends here: the current activity's ReciveMessageFromUnity receives
        // the int type and the string payload, so that Java method's name and parameters must
        // match.
        AndroidJavaClass Androidjc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //反射调用Java方法    Unity to Android
        Androidjc.GetStatic<AndroidJavaObject>("currentActivity").Call("ReciveMessageFromUnity", Type, msg);
    }
}

/// <summary>
/// Abstract base for the component that receives pay results from Dowork; code is the parsed
/// payResult value.
/// </summary>
public abstract class PayListener : MonoBehaviour
{
    public abstract void PayResult(int code, string productId, string orderId);
}

/// <summary>
/// Abstract base for the component that receives the unparsed onResourceResult message.
/// </summary>
public abstract class QueryGameDataListener : MonoBehaviour
{
    public abstract void onResourceResult(string msg);
}
