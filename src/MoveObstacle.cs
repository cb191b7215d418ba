/*
 * Moves an obstacle once after its IsTrigger flag is set: the next LateUpdate plays its sound,
 * picks a target 20 units away based on ObstacleName and tweens there at a linear pace. The object
 * is destroyed when the tween ends. The Trigger field keeps this from running more than once.
 * Mouse, Fish and UFO also write their name to GameManager. OnDrawGizmos draws the same path in
 * red.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 移动
/// </summary>
public class MoveObstacle : MonoBehaviour {
    /// <summary>
    /// 怪物名字
    /// </summary>
    public string ObstacleName;
    /// <summary>
    /// 移动速度
    /// </summary>
    public int Speed;
    /// <summary>
    /// 是否触发移动
    /// </summary>
    public bool IsTrigger;
    /// <summary>
    /// 移动距离差
    /// </summary>
    public Vector3 Move;

	AudioSource soundAudio;
    bool Trigger = true;
    float MoveLength = 20f;
    private void Awake()
    {
        // The sound is stopped in Awake so it stays silent until the move is triggered.
        soundAudio = gameObject.transform.GetComponent<AudioSource>();
		if (soundAudio != null) {
			soundAudio.Stop ();
		}
    }
    // Update is called once per frame
    void LateUpdate () {
        //移动障碍物
        if (IsTrigger&&Trigger)
        {
            //声音
			if (soundAudio != null) {
				soundAudio.volume = 0.5f;
				soundAudio.Play ();

				// Volume rises from 0.5 to 0.6 over 1 s, then fades to 0 over 2 s.
				soundAudio.DOFade (0.6f, 1f).OnComplete(() => {
					soundAudio.DOFade (0,2f);
				});
			}

            // Mouse moves diagonally back and down, Fish moves back along -right, and UFO moves
            // back and is also offset by Move. A null or other name moves forward along right.
            Vector3 moveTo;
            if (ObstacleName == null)
            {
                moveTo = transform.right * MoveLength + transform.position;
            }
            else if (ObstacleName=="Mouse")
            {
                GameManager.Instance.currentMonsterName = ObstacleName;
				moveTo = (-transform.right - transform.up) * MoveLength + transform.position;
            }
			else if (ObstacleName == "Fish")
			{
				GameManager.Instance.currentMonsterName = ObstacleName;
				moveTo = - transform.right * MoveLength + transform.position;
			}
            else if (ObstacleName == "UFO")
            {
                GameManager.Instance.currentMonsterName = ObstacleName;
                moveTo = - transform.right * MoveLength + transform.position + Move;
            }
            else
            {
                moveTo = transform.right * MoveLength + transform.position;
            }
            
            // Speed is used as the tween duration in seconds, so a larger value moves the obstacle
            // more slowly.
            transform.DOMove(moveTo, Speed).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(gameObject);
			});
            // Cleared after the tween starts, so later frames don't start another move while
            // IsTrigger stays true.
            Trigger = false;
            
        }
    }

	/// <summary>
	/// Repeats the target rules from LateUpdate so the editor line matches the real path; change
	/// both together.
	/// </summary>
	private void OnDrawGizmos()
	{
		Vector3 moveTo;
		if (ObstacleName == null)
		{
			moveTo = transform.right * MoveLength + transform.position;
		}
		else if (ObstacleName == "Mouse")
		{
			moveTo = (-transform.right - transform.up) * MoveLength + transform.position;
		}
		else if (ObstacleName == "Fish")
		{
			moveTo = -transform.right * MoveLength + transform.position;
		}
		else if (ObstacleName == "UFO")
		{
			moveTo = -transform.right * MoveLength + transform.position+Move;
		}
		else
		{
			moveTo = transform.right * MoveLength + transform.position;
		}
		Gizmos.color = Color.red;//设置画笔颜色
		Gizmos.DrawLine(transform.position, moveTo);//绘制移动路线

	}
}
