using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RankItemCreate fills these fields, and imgRankings needs at least three sprites for the top
/// ranks.
/// </summary>
public class RankItem : MonoBehaviour {
    public Sprite[] imgRankings;
    public Image imgRanking;
    public Text txtRanking;
    public Text txtPlayer;
    public Text txtBestScore;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
