/*
 * Keeps three static tables of per-block-id flags: ad loaded, reward granted and play error. The
 * Java side updates these tables by calling this component's instance methods with a
 * "blockid,result" string. Static methods forward init, show and cache-ready queries to Java
 * through LedouSDKForAndroid's mJo. ShowVideoAd clears a block's reward and error flags before its
 * callbacks arrive. RewardCallback then sets the flags and invokes whichever handler was
 * registered with SetRewardCallback or SetRewardFalseCallback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LSSdkConector : MonoBehaviour {

	public static Dictionary <string, bool> blockidState = new Dictionary<string, bool> ();
	public static Dictionary <string, bool> blockidRewardState = new Dictionary<string, bool> ();
	public static Dictionary <string, bool> playErrordState = new Dictionary<string, bool> ();

	private static AndroidJavaClass mJc;
	private static AndroidJavaObject mJo;
	private static bool hasInited = false;

	public static Action onRewardCallback;
	public static Action onRewardFalseCallback;

    public static void InitAdSDK(string[] blockidArray) {

		// hasInited is set only after the Java call returns, so repeat calls do nothing, but an
		// exception from that call leaves it false and the next call tries again.
		if (!hasInited) {
			
			Debug.Log("initAdSDK");
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.OSXEditor) {
				System.Console.WriteLine ("OSXEditor simulate InitAdSDK");
			}
			LedouSDKForAndroid.GetInstance().mJo.Call("InitAdSDK");

			hasInited = true;
		}
	}


	/// <summary>
	/// The indexer assignments add the key if it is missing, so a block id need not be seeded
	/// first.
	/// </summary>
	public static void ShowVideoAd(string blockid){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			blockidRewardState [blockid] = false;
			playErrordState [blockid] = false;
		} else if (Application.platform == RuntimePlatform.OSXEditor) {
			System.Console.WriteLine ("OSXEditor simulate ShowVideoAd");
		} else {
			
            LedouSDKForAndroid.GetInstance().mJo.Call("Show", blockid);
			
			blockidRewardState [blockid] = false;
			playErrordState [blockid] = false;
		}
	}

    //LedouSDKForUnity.java调用此方法
    public void PlayErrorCallback(string blockid){
		System.Console.WriteLine (blockid + "play ad error!");
		playErrordState [blockid] = true;
	}

	//LedouSDKForUnity.java调用此方法
	public void OnVideoAdReady(String param){
        Debug.Log ("testlog-OnVideoAdReady");
		// For example "abc,true" gives blockid "abc" and result "true". Any result other than
		// exactly "true" counts as not loaded, and a string with no comma throws
		// IndexOutOfRangeException at splitArr[1].
		string[] splitArr = param.Split(',');
		string blockid = splitArr[0];
		string result = splitArr[1];
		if (result == "true") {
			System.Console.WriteLine(blockid + "get ad!");
			blockidState[blockid] = true;
		} else {
			System.Console.WriteLine(blockid + "not get ad!");
			blockidState[blockid] = false;
		}
	}

	/// <summary>
	/// Asks Java directly instead of reading blockidState, so the answer does not depend on
	/// OnVideoAdReady having run.
	/// </summary>
	public static bool isAdPlayable(String blockid){
		return LedouSDKForAndroid.GetInstance().mJo.Call<bool>("GetCacheReady",blockid);
    }

	//LedouSDKForUnity.java调用此方法

	public void RewardCallback(string param){
        Debug.Log ("testlog-RewardCallback,param:"+param);
        string[] splitArr = param.Split(',');
        string blockid = splitArr[0];
        string result = splitArr[1];
        if (result == "true") {
            Debug.Log ("testlog-RewardCallback,true param:"+param);
            blockidRewardState[blockid] = true;
			FireEmptyEvent(onRewardCallback);
        } else {
            Debug.Log("testlog-RewardCallback,false param:" + param);
			// A false reward also marks a play error, so both flags report the failure.
			blockidRewardState [blockid] = false;
			playErrordState [blockid] = true;
			FireEmptyEvent(onRewardFalseCallback);
		}
	}

	private void FireEmptyEvent(Action handler)
	{
		// Skips the call when no handler has been registered.
		if (handler != null) { handler(); }
	}

	public static void SetRewardCallback(Action handler){
		onRewardCallback = handler;
	}

	public static void SetRewardFalseCallback(Action handler){
		onRewardFalseCallback = handler;
	}
}
