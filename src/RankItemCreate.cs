/*
 * Builds the leaderboard rows under this object. Awake configures TactileRequest. Start then
 * clears existing child rows and asks TournamentHelper for the board entries, keyed by the
 * device's unique identifier. The callback creates one RankItem prefab per entry, in the order
 * received, and fills in the rank number, player id and score, with medal sprites for the first
 * three.
 */
using UnityEngine;

public class RankItemCreate : MonoBehaviour
{

    public GameObject RankItem;
    void Awake()
    {
        // Runs in Awake so the request settings are in place before Start issues the board
        // request.
        TactileRequest.Configure(() => false, 30, 2);
    }
    // Use this for initialization
    void Start ()
    {
        CreateRanking();
    }
	
	// Update is called once per frame
	void Update () {
		
    }
    private void CreateRanking()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so looping by childCount is not
            // disturbed by the removals.
            Destroy(transform.GetChild(i).gameObject);
        }
        TournamentHelper.Instance.GetBoardList(SystemInfo.deviceUniqueIdentifier, (p) =>
        {
            for (var i = 0; i < p.Count; i++)
            {
                GameObject obj = Object.Instantiate(RankItem);
                // Setting parent directly keeps the world transform, so local position and scale
                // are reset afterwards to place the row at its parent's origin at unit scale.
                obj.transform.parent = transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                var rank = obj.GetComponent<RankItem>();
                if (i < 3)
                {
                    // The top three ranks use imgRankings[0] to [2], so that array needs at least
                    // three sprites; lower ranks hide the image by making it fully transparent.
                    rank.imgRanking.sprite = rank.imgRankings[i];
                }
                else
                {
                    rank.imgRanking.color = new Color(1, 1, 1, 0);
                }
                // The displayed rank is 1-based, so index 0 shows 1.
                rank.txtRanking.text = (i + 1).ToString();
                rank.txtPlayer.text = p[i].uid;
                rank.txtBestScore.text = p[i].score.ToString();
            }
            Debug.Log("排行榜数据建立成功");

        });
    }
}
