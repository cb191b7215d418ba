/*
 * A demo component that seeds every flag table with each configured block id in Start. Without
 * these keys, the indexer reads in OnGUI would throw KeyNotFoundException. Each frame OnGUI draws
 * an InitSDK button, then for each block id draws buttons only while the matching flag is true.
 * Only the "ad ok" buttons act, by calling ShowVideoAd.
 */
using UnityEngine;

public class LSTest : MonoBehaviour {

	public string[] blockids = {"YOUR_BLOCK_ID_1","YOUR_BLOCK_ID_2","YOUR_BLOCK_ID_3"};

	// Use this for initialization
	void Start () {
		
		for(int i = 0; i < blockids.Length; i++){
			// TryAdd leaves an existing key untouched, so a flag already set by a callback is not
			// reset to false.
			LSSdkConector.blockidState.TryAdd (blockids [i], false);
			LSSdkConector.blockidRewardState.TryAdd (blockids [i], false);
			LSSdkConector.playErrordState.TryAdd (blockids [i], false);
		}
	}
    // Update is called once per frame
    void Update () {
		
		
	}

	void OnGUI() {
		if (GUI.Button (new Rect (100, 50, 400, 80), "InitSDK")) {
			LSSdkConector.InitAdSDK (blockids);
		}
		// Index i picks a fixed row 100 pixels apart: the ad row is at y=150+100i, reward at
		// 450+100i and error at 750+100i. For example, i=1 gives 250, 550 and 850. Ids past the
		// third fall to default and draw nothing.
		for (int i = 0; i < blockids.Length; i++) {
			string blockid = blockids [i];

			if (LSSdkConector.blockidState[blockid]) {
				switch (i) {
				case 0:
					if (GUI.Button (new Rect (100, 150, 400, 80), blockid + "=>ad ok")) {
						LSSdkConector.ShowVideoAd (blockid);
					}
					break;
				case 1:
					if (GUI.Button (new Rect (100, 250, 400, 80), blockid + "=>ad ok")) {
						LSSdkConector.ShowVideoAd (blockid);
					}
					break;
				case 2:
					if (GUI.Button (new Rect (100, 350, 400, 80), blockid + "=>ad ok")) {
						LSSdkConector.ShowVideoAd (blockid);
					}
					break;
				default:
					break;
				}
			}

			if (LSSdkConector.blockidRewardState[blockid]) {
				switch (i) {
				case 0:
					// Reward and error buttons serve as status indicators; clicking them runs no
					// code.
					if (GUI.Button (new Rect (100, 450, 400, 80), blockid + "=>reward ok")) {

					}
					break;
				case 1:
					if (GUI.Button (new Rect (100, 550, 400, 80), blockid + "=>reward ok")) {

					}
					break;
				case 2:
					if (GUI.Button (new Rect (100, 650, 400, 80), blockid + "=>reward ok")) {

					}
					break;
				default:
					break;
				}
			}

			if (LSSdkConector.playErrordState [blockid]) {
				switch (i) {
				case 0:
					if (GUI.Button (new Rect (100, 750, 400, 80), blockid + "=>play ad error")) {

					}
					break;
				case 1:
					if (GUI.Button (new Rect (100, 850, 400, 80), blockid + "=>play ad error")) {

					}
					break;
				case 2:
					if (GUI.Button (new Rect (100, 950, 400, 80), blockid + "=>play ad error")) {

					}
					break;
				default:
					break;
				}
			}

		}

	}

	/// <summary>
	/// 调试时使用的弹出框
	/// </summary>
	void DoWindow0(int windowsID){
		GUI.Button (new Rect (10, 30, 80, 20), "adstate message!");
	}

	void DoWindow1(int windowsID){
		GUI.Button (new Rect (10, 30, 80, 20), "reward message!");
	}

	void DoWindow2(int windowsID){
		GUI.Button (new Rect (10, 30, 80, 20), "playerror message!");
	}
}
