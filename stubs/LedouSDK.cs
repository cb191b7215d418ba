// Stand-in for the Ledou SDK: the ad SDK's Android bridge (LedouSDKForAndroid and its Java side
// LedouSDKForUnity), the store/login SDK (LedouSDK) and its callback behaviour (LedouSDKCallBackListener).
// Answers arrive as Unity's do: UnityPlayer.UnitySendMessage to the "LeDouSDK" object, on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LedouSDKForAndroid
{
    // The ad blocks the SDK serves; the host configures them.
    public static List<string> ServedBlocks = new List<string>();

    private static LedouSDKForAndroid instance;

    public AndroidJavaObject mJo = new AndroidJavaObject(new LedouSDKForUnity());

    public static LedouSDKForAndroid GetInstance()
    {
        if (instance == null)
        {
            instance = new LedouSDKForAndroid();
        }
        return instance;
    }
}

// The ad SDK's Java side, reached through AndroidJavaObject.Call.
public class LedouSDKForUnity
{
    private const string CallbackObject = "LeDouSDK";

    public void InitAdSDK()
    {
        foreach (string id in LedouSDKForAndroid.ServedBlocks)
        {
            UnityPlayer.UnitySendMessage(CallbackObject, "OnVideoAdReady", id + ",true");
        }
    }

    public void InitAdSDK_Page()
    {
        Debug.Log("LedouSDKForUnity.InitAdSDK_Page()");
    }

    public bool GetCacheReady(string blockid)
    {
        return LedouSDKForAndroid.ServedBlocks.Contains(blockid);
    }

    public void Show(string blockid)
    {
        bool served = LedouSDKForAndroid.ServedBlocks.Contains(blockid);
        UnityPlayer.UnitySendMessage(CallbackObject, "RewardCallback", blockid + (served ? ",true" : ",false"));
    }

    public void ShowInterstitialAd(string blockid)
    {
        Debug.Log("LedouSDKForUnity.ShowInterstitialAd(" + blockid + ")");
    }
}

public static class LedouSDK
{
    private const string CallbackObject = "LeDouSDK";

    // The value the activity server gives for "mrpAd"; the host may set it.
    public static int MrpAd = 1;

    // The store's catalogue: product id -> price.
    private static readonly Dictionary<string, string> Prices = new Dictionary<string, string>
    {
        { "com.dalnorex.pritarex.skylantern.coin_80", "$0.99" },
        { "com.dalnorex.pritarex.skylantern.coin_260", "$2.99" },
        { "com.dalnorex.pritarex.skylantern.coin_500", "$4.99" },
        { "com.dalnorex.pritarex.skylantern.coin_1200", "$9.99" },
        { "com.dalnorex.pritarex.skylantern.unlockallcharacters", "$4.99" },
        { "com.dalnorex.pritarex.skylantern.role_1", "$0.99" },
        { "com.dalnorex.pritarex.skylantern.role_2", "$1.99" },
    };

    public static void InitSDK()
    {
        UnityPlayer.UnitySendMessage(CallbackObject, "InitSuccessful", "");
    }

    // The store stand-in never takes payment: every purchase answers failed.
    public static void PayProduct(string productId)
    {
        UnityPlayer.UnitySendMessage(CallbackObject, "PurchaseFailed", productId);
    }

    // Nothing was ever bought, so the restored product list is empty.
    public static void Restore()
    {
        UnityPlayer.UnitySendMessage(CallbackObject, "RestoreSuccess", "");
    }

    public static void GetProductInfo()
    {
        ArrayList list = new ArrayList();
        foreach (KeyValuePair<string, string> p in Prices)
        {
            list.Add(new Dictionary<string, object> { { "productId", p.Key }, { "price", p.Value } });
        }
        UnityPlayer.UnitySendMessage(CallbackObject, "OnGetProductInfo", MiniJSON.jsonEncode(list));
    }

    public static void GetActivityInfos()
    {
        Hashtable info = new Hashtable();
        info["mrpAd"] = MrpAd;
        UnityPlayer.UnitySendMessage(CallbackObject, "OnGetActivityInfos", MiniJSON.jsonEncode(info));
    }
}

// Lives on the LeDouSDK object; each SDK answer arrives as a message and calls the kept callback.
public class LedouSDKCallBackListener : MonoBehaviour
{
    private Action<string> purchaseSucceed;
    private Action<string> purchaseFailed;
    private Action<string> initSuccessful;
    private Action initFailed;
    private Action<string> restoreSuccess;
    private Action<string> restoreFailed;
    private Action<string> onGetProductInfo;
    private Action<string> onGetActivityInfos;

    public void Setup(Action<string> purchaseSucceed, Action<string> purchaseFailed, Action<string> initSuccessful, Action initFailed,
        Action<string> restoreSuccess, Action<string> restoreFailed, Action<string> onGetProductInfo, Action<string> onGetActivityInfos)
    {
        this.purchaseSucceed = purchaseSucceed;
        this.purchaseFailed = purchaseFailed;
        this.initSuccessful = initSuccessful;
        this.initFailed = initFailed;
        this.restoreSuccess = restoreSuccess;
        this.restoreFailed = restoreFailed;
        this.onGetProductInfo = onGetProductInfo;
        this.onGetActivityInfos = onGetActivityInfos;
    }

    public void PurchaseSucceed(string message)
    {
        purchaseSucceed(message);
    }

    public void PurchaseFailed(string message)
    {
        purchaseFailed(message);
    }

    public void InitSuccessful(string message)
    {
        initSuccessful(message);
    }

    public void InitFailed(string message)
    {
        initFailed();
    }

    public void RestoreSuccess(string message)
    {
        restoreSuccess(message);
    }

    public void RestoreFailed(string message)
    {
        restoreFailed(message);
    }

    public void OnGetProductInfo(string message)
    {
        onGetProductInfo(message);
    }

    public void OnGetActivityInfos(string message)
    {
        onGetActivityInfos(message);
    }
}
