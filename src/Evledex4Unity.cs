/*
 * Wraps the Android native ad and payment bridges behind a lazily created singleton. The first
 * access to Instance loads the Java classes and the current activity, initializes both native
 * SDKs, and creates two receiver GameObjects. Their names are handed to native code as handles, so
 * results can come back to AdVedioCallBack and AdPayCallback. Other methods forward calls to
 * static Java methods, and full-screen ads and banners are skipped when the NoAds preference is
 * set. Two parallel arrays map product SKUs to pay ids and display prices.
 */
using System;
using UnityEngine;

public class Evledex4Unity
{
    private readonly string AndroidAdClassName = "com.sdkcall.UnityCall";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

    private readonly string AndroidPayClassName = "com.payfunc.paysdk.PayCall";

    private static Evledex4Unity mInstance;

    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mAndroidGameObj;
    private AndroidJavaObject mActivity;

    public static Evledex4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Evledex4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }

        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (null == mActivity)
        {
            AndroidJavaClass mAndroidUnityplayer = new AndroidJavaClass(UnityPlayerName);
            try
            {
                //必须可以获得,否则抛出异常
                mActivity = mAndroidUnityplayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            finally
            {
                if (mAndroidUnityplayer != null)
                    mAndroidUnityplayer.Dispose();
            }
        }

        //广告初始化
        if (null != mAndroidAdClass && null != mActivity)
        {
            // Both SDK inits need the activity, so they only run when it was obtained.
            mAndroidAdClass.CallStatic("init", mActivity);
        }

        //支付初始化
        if (null != mAndroidPayClass && null != mActivity)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }

        // The handle names given to native code must equal these object names; renaming either
        // side stops results reaching the receiver.
        GameObject mGameObj = new GameObject();
        mGameObj.name = "AdVedioCallBack";
        //设置回调
        SetHandleName(mGameObj.name);
        // AddComponent runs Awake at once, so AdVedioCallBack.Instance is set and the object
        // persists before Init returns.
        mGameObj.AddComponent<AdVedioCallBack>();

        GameObject mPayobj = new GameObject();
        mPayobj.name = "PayCallback";
        //设置支付回调
        if (null != mAndroidPayClass)
        {
            // Unlike the ad handle, the pay handle is registered without the activity.
            mAndroidPayClass.CallStatic("setHandleName", mPayobj.name);
        }
        mPayobj.AddComponent<AdPayCallback>();

    }

    void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    /// <summary>
    /// 展示横幅广告
    /// </summary>
    /// <param name="position"></param>
    public void ShowBanner(string position)
    {
        // A nonzero NoAds value, written by AdPayCallback.CheckADFree, suppresses banners;
        // otherwise this only logs.
        int flag = PlayerPrefs.GetInt("NoAds", 0);
        if (flag != 0) return;
        Debug.Log("+++ ShowBanner: " + position);
    }


    /// <summary>
    /// 关闭横幅广告
    /// </summary>
    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }


    /// <summary>
    /// fb分享应用
    /// </summary>
    public void ShareFb()
    {
        Debug.Log("+++ ShareFb");
        mAndroidAdClass.CallStatic("shareFb", mActivity);
    }

    /// <summary>
    /// 播放插页广告
    /// </summary>
    public void ShowFullScreenAd(string type)
    {
        // Interstitials use the same NoAds gate, while ShowVideoAd below is never gated.
        int flag = PlayerPrefs.GetInt("NoAds", 0);
        if (flag != 0) return;

        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }


    /// <summary>
    /// 播放视频广告
    /// </summary>
    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void ExitGame()
    {
        if (null != mAndroidAdClass)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    /// <summary>
    /// 支付
    /// </summary>
    public void Pay(int payid, string payStr)
    {
        if (null != mAndroidPayClass)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    /// <summary>
    /// The SKU's index in productArr becomes the pay id, so "gcpack_3" is charged as id 2; an
    /// unknown SKU makes no call.
    /// </summary>
    public void Pay(string payStr)
    {
        for (int i = 0; i < productArr.Length; i++)
        {
            if (payStr.Equals(productArr[i]))
            {
                Pay(i, payStr);
            }
        }
    }


    /// <summary>
    /// 视频广告双倍奖励
    /// </summary>
    public void ShowVideoRewardDlg(int gold, int coin)
    {
        // Both values are doubled before display; gold 50 and coin 10 show "Gold: 100, Cash: 20".
        string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold * 2, coin * 2);
        Toast(msg);
    }

    /// <summary>
    /// productArr and priceArr are parallel, 14 entries each; an index pairs a SKU with its price
    /// and is also its pay id, so reordering changes charges.
    /// </summary>
    public string[] productArr = {
        "gcpack_1","gcpack_2",
        "gcpack_3","gcpack_4",
        "silver_pack_1","silver_pack_2",
        "silver_pack_3","silver_pack_4",
        "item_c_x1","item_f117",
        "begginerpackage","capitanpackage",
        "generalpackage","item_su47 "
    };
    public string[] priceArr = {
        "$0.99","$3.28",
        "$9.93","$33.18",
        "$0.99","$3.28",
        "$9.93","$33.18",
        "$8.27","$4.94",
        "$3.28","$16.57",
        "$33.18","$3.28"
    };
    /// <summary>
    /// Returns the price at the matching index, e.g. "item_f117" is index 9 and gives "$4.94";
    /// unknown SKUs return "Can't Buy".
    /// </summary>
    public string SetPrice(string SKU)
    {
        for (int i = 0; i < productArr.Length; i++)
        {
            if (SKU.Equals(productArr[i]))
            {
                return priceArr[i];
            }
        }
        return "Can't Buy";
    }

    //true:开关打开，显示icon
    bool isShowVideoIcon = false;

    public bool needIcon = false;

    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        // The flag is set before the native call, and CheckInVideoIconArea reads it to decide
        // whether to hit-test at all.
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);

    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        // Position "14" is the same value LateUpdate passes as the video ad type when the icon is
        // tapped.
        ShowVideoIcon("doublereward_icon", "14", 70, -1, 200, 140, true);
    }

    public bool CheckInVideoIconArea()
    {
        // Only the first touch in its Began phase counts, so a held finger fires once; the native
        // side hit-tests Unity screen coordinates, whose origin is bottom-left.
        if (!isShowVideoIcon) return false;
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }
        return false;
    }
}
