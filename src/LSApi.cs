using System;
using UnityEngine;

/// <summary>
/// The game's ad placements by index, over LSSdkConector (videos) and LSSdkConector_Page (interstitials).
/// </summary>
public class LSApi : MonoBehaviour
{
    /// <summary>
    /// Video blocks: 0 = free revive, 1 = shop coins.
    /// </summary>
    public string[] videoBlockIds;
    /// <summary>
    /// Interstitial blocks: 0 = pause, 1 = death.
    /// </summary>
    public string[] interstitialBlockIds;
    public string appKey;

    public void InitSdk() {
        LSSdkConector.InitAdSDK(videoBlockIds);
        LSSdkConector_Page.InitAdSDK_Page(appKey);
    }

    public bool isAdPlayable(int i) {
        return LSSdkConector.isAdPlayable(videoBlockIds[i]);
    }

    /// <summary>
    /// Shows video block i and answers its id.
    /// </summary>
    public string ShowVideoAd(int i) {
        LSSdkConector.ShowVideoAd(videoBlockIds[i]);
        return videoBlockIds[i];
    }

    public void SetRewardCallback(Action handler) {
        LSSdkConector.SetRewardCallback(handler);
    }

    public void SetRewardFalseCallback(Action handler) {
        LSSdkConector.SetRewardFalseCallback(handler);
    }

    public void PreloadInterstitialAd(int i) {
        LSSdkConector_Page.PreloadAd(interstitialBlockIds[i]);
    }

    public void ShowInterstitialAd(int i) {
        LSSdkConector_Page.ShowInterstitialAd(interstitialBlockIds[i]);
    }
}
