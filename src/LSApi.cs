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
    public string[] videoBlockIds = new string[0];
    /// <summary>
    /// Interstitial blocks: 0 = pause, 1 = death.
    /// </summary>
    public string[] interstitialBlockIds = new string[0];
    public string appKey;

    public void InitSdk() {
        LSSdkConector.InitAdSDK(videoBlockIds);
        LSSdkConector_Page.InitAdSDK_Page(appKey);
    }

    public bool isAdPlayable(int i) {
        string blockid = BlockId(videoBlockIds, i);
        return blockid != null && LSSdkConector.isAdPlayable(blockid);
    }

    /// <summary>
    /// Shows video block i and answers its id (null when there is no such block).
    /// </summary>
    public string ShowVideoAd(int i) {
        string blockid = BlockId(videoBlockIds, i);
        if (blockid != null) {
            LSSdkConector.ShowVideoAd(blockid);
        }
        return blockid;
    }

    public void SetRewardCallback(Action handler) {
        LSSdkConector.SetRewardCallback(handler);
    }

    public void SetRewardFalseCallback(Action handler) {
        LSSdkConector.SetRewardFalseCallback(handler);
    }

    public void PreloadInterstitialAd(int i) {
        string blockid = BlockId(interstitialBlockIds, i);
        if (blockid != null) {
            LSSdkConector_Page.PreloadAd(blockid);
        }
    }

    public void ShowInterstitialAd(int i) {
        string blockid = BlockId(interstitialBlockIds, i);
        if (blockid != null) {
            LSSdkConector_Page.ShowInterstitialAd(blockid);
        }
    }

    private static string BlockId(string[] ids, int i) {
        return ids != null && i >= 0 && i < ids.Length ? ids[i] : null;
    }
}
