/*
 * Bobs the coin 0.25 units above its start height and back down, two seconds each way, looping
 * forever.
 */
using UnityEngine;
using DG.Tweening;

public class CoinMove : MonoBehaviour {
    private float Y;

	// Use this for initialization
	void Start () {
        Y = transform.position.y;

        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOMoveY(Y + 0.25f, 2, false));
        sequence.Append(transform.DOMoveY(Y, 2, false));
        sequence.SetLoops(-1);
    }
}
