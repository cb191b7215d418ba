/*
 * Floats a spawned coin sprite up one unit while fading it out over 1.5 seconds, then destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class CoinEffects : MonoBehaviour {
	void Start () {
        Sequence sequence = DOTween.Sequence();
        sequence.Insert(0, transform.DOMoveY(transform.position.y + 1, 1.5f, false));
        sequence.Insert(0, gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1.5f));
        sequence.OnComplete(() => {
            Destroy(gameObject);
        });
    }
}
