/*
 * Bridges interstitial ads to an Android Java SDK object: static calls initialize the SDK and show
 * ads by block id, and ready callbacks record whether each block has an ad in a shared dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0618

public class LSSdkConector_Page : MonoBehaviour
{
    static AndroidJavaClass mJc;
    static AndroidJavaObject mJo;
    public static Dictionary<string, bool> blockidState = new Dictionary<string, bool>();
    private static bool hasInited = false;



    #region public function

    public static void InitAdSDK_Page(string appkey)
    {
        // hasInited lets the Java init call run only once per process, so later calls do nothing.
        if (!hasInited)
        {
            Debug.Log("testlog-on InitAdSDK_Page");
            if (Application.platform == RuntimePlatform.OSXEditor)
            {
                Debug.LogWarning("OSXEditor simulate InitAdSDK");
            }
            Debug.Log("testAd:InitAdSDK_Page");
            LedouSDKForAndroid.GetInstance().mJo.Call("InitAdSDK_Page");
            hasInited = true;
        }
    }


    public static void ShowInterstitialAd(string blockid) {
        Debug.Log("testlog-show page Ad");
        // On the macOS editor this only adds a warning, and the Java call below still runs.
        if (Application.platform == RuntimePlatform.OSXEditor) {
            Debug.LogWarning("OSXEditor simulate ShowInterstitialAd");
        }
        LedouSDKForAndroid.GetInstance().mJo.Call("ShowInterstitialAd", blockid);
    }

    public static void PreloadAd(string blockId) {
        Debug.Log("testlog-preload page Ad");
    }

    //load ad
    public void OnInterstitialAdReady(string param) {
        Debug.Log("OnInterstitialAdReady");
        // Expects input in the form "blockid,state", where only the exact text "true" marks the
        // block ready; input without a comma throws on paramarr[1].
        var paramarr = param.Split(',');
        var blockid = paramarr[0];
        var parastate = paramarr[1];
        if (parastate == "true") {
            Debug.LogWarning(blockid + "get interstitial ad!");


            // The indexer adds a new entry or overwrites an existing one, so repeated callbacks
            // keep the latest state for each block.
            blockidState[blockid] = true;
        }
        else {
            Debug.LogWarning(blockid + "not get interstitial ad!");

            blockidState[blockid] = false;
        }

    }
}
#endregion


#pragma warning restore 0618
