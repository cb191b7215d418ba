/*
 * Handles the player's contacts and the invulnerability blink. Physics callbacks sort whatever was
 * hit by its tag. Hazards set the shared GameManager.isOver flag unless God is true, and coins add
 * to GameManager.coin and refresh the coin text. Trigger regions switch on IsTrigger in a
 * MoveObstacle or TriggerAnim on the region's parent. Start picks which sprite renderer to blink,
 * and Update pulses its alpha while God is set, then restores full opacity once God clears.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 玩家脚本
/// </summary>
public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// When true, hazards and the ground no longer end the game, and Update makes the sprite blink.
    /// </summary>
    public bool God = false;
    /// <summary>
    /// Set while blinking, so that Update restores opacity only once after God turns off.
    /// </summary>
    private bool idle = false;

    /// <summary>
    /// Blocks a new tree shake while one is still running; it is cleared when the tween starts and
    /// set again when it completes.
    /// </summary>
    private bool DOTweenFlag = true;

    private SpriteRenderer objSpriteRenderer;

    private float alpha = 1.0f;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.collider.tag)
        {
            case "Mouse":
                if (!God)
                {
                    // Records which monster ended the run; Stone, Tree and Ground hits leave it
                    // unchanged.
                    GameManager.Instance.currentMonsterName = "Mouse";
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }

                break;
            case "Fish":
                if (!God)
                {
                    GameManager.Instance.currentMonsterName = "Fish";
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "UFO":
                if (!God)
                {
                    GameManager.Instance.currentMonsterName = "UFO";
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "Stone":
                if (!God)
                {
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "Tree":
                if (!God)
                {
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }

                //反馈效果
                if (DOTweenFlag)
                {
                    // Shakes the tree that was hit by 5 degrees about Z over 0.3 seconds;
                    // SetUpdate(true) runs the tween on unscaled time, so it still plays when
                    // Time.timeScale is 0.
                    collision.transform.DOPunchRotation(new Vector3(0, 0, 5), 0.3f, 1, 1).SetUpdate(true).OnStart(() =>
                            {
                                DOTweenFlag = false;
                            }).OnComplete(() =>
                            {
                                DOTweenFlag = true;
                            });
                }
                break;
            case "Coin":
                GameManager.coin ++;
                // Shows saved coins plus this run's coins, so 100 saved and 3 collected shows 103.
                GameManager.Instance.txtGameCoin.text = (UserDataManager.Instance.GameCoin + GameManager.coin).ToString();

                if (UserDataManager.Instance.SoundOnOff)
                {
                    // Clears mute before playing, so the sound is heard whenever the sound setting
                    // is on.
                    AudioManager.Instance.Coin_Audio.mute = false;
                    AudioManager.Instance.Coin_Audio.Play();
                }

                // Spawns the pickup effect at the coin's position, then removes the coin.
                Instantiate(Resources.Load("Prefab/CoinEffects"),collision.transform.position, Quaternion.identity);
                Destroy(collision.gameObject);
                break;
            case "BigCoin":
                // A big coin is worth 5 and uses its own effect prefab.
                GameManager.coin += 5;
                GameManager.Instance.txtGameCoin.text = (UserDataManager.Instance.GameCoin + GameManager.coin).ToString();

                if (UserDataManager.Instance.SoundOnOff)
                {
                    AudioManager.Instance.Coin_Audio.mute = false;
                    AudioManager.Instance.Coin_Audio.Play();
                }

                Instantiate(Resources.Load("Prefab/CoinEffects5"), collision.transform.position, Quaternion.identity);
                Destroy(collision.gameObject);
                break;
            case "Ground":
                // Touching the ground is harmless until the score passes 15: at 15 it is ignored,
                // and at 16 it ends the run.
                if (GameManager.Instance.score > 15 && !God)
                {
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            default:
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        switch (collider.tag)
        {
            case "Mouse":
                if (!God)
                {
                    // Monster triggers end the game but, unlike collisions, do not set
                    // currentMonsterName.
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "Fish":
                if (!God)
                {
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "UFO":
                if (!God)
                {
                    GameManager.isOver = true;
                    Debug.Log("游戏结束");
                }
                break;
            case "TriggerRegion":
                // Expects the region's parent to carry a MoveObstacle; without one, GetComponent
                // returns null and the assignment throws.
                collider.gameObject.transform.parent.GetComponent<MoveObstacle>().IsTrigger = true;
                break;
            case "TriggerRegion_Anim":
                collider.gameObject.transform.parent.GetComponent<TriggerAnim>().IsTrigger = true;
                break;
            default:
                break;
        }
    }

    void Start()
    {
        // For role 1 the sprite sits on the parent itself; for other roles, the first
        // SpriteRenderer found on the parent or its children is used.
        if (UserDataManager.Instance.CurrentRole == 1)
        {
            objSpriteRenderer = gameObject.transform.parent.GetComponent<SpriteRenderer>();
        }
        else
        {
            objSpriteRenderer = gameObject.transform.parent.GetComponentInChildren<SpriteRenderer>();
        }
    }
    void Update()
    {
        if (objSpriteRenderer != null)
        {
            if (God)
            {
                // Set the color to have the new alpha value.
                idle = true;
                // Time.time * 2 advances 2 units per second, and each rise and fall of PingPong
                // over a length of 0.5 spans 1 unit, so a full fade cycle takes half a second.
                alpha = Mathf.PingPong(Time.time * 2f, 0.5f) + 0.5f; // Ping-Pongs between 0.5 and 1.0
                // Only alpha changes; the sprite's RGB tint is kept.
                Color a1 = objSpriteRenderer.color;
                objSpriteRenderer.color = new Color(a1.r, a1.g, a1.b, alpha);
            }
            else if (idle)
            {
                // Runs once after God clears, restoring full opacity even if the blink stopped
                // mid-fade.
                idle = false;
                // Get the current color.
                Color a2 = objSpriteRenderer.color;
                // Set the color to have the new alpha value.
                objSpriteRenderer.color = new Color(a2.r, a2.g, a2.b, 1.0f);
            }
        }
    }
}
