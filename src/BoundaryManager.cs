/*
 * Recycles three boundary pieces upward as the main camera climbs, moving the piece at the front
 * of the queue above the others each time the camera crosses a height threshold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoundaryManager : MonoBehaviour {
    public Transform Boundary01;
    public Transform Boundary02;
    public Transform Boundary03;
    private Transform MainCamera;

    private Queue objQueue = new Queue();
    private float minY = 34.08F;

	void Start () {
        objQueue.Enqueue(Boundary01);
        objQueue.Enqueue(Boundary02);
        objQueue.Enqueue(Boundary03);
        MainCamera = Camera.main.transform;
	}
	
    void LateUpdate () {
        if (MainCamera.position.y >= minY) {
            Transform box = (Transform)objQueue.Dequeue();
            // 51.12 is three steps of 17.04, so the moved piece jumps the height of the whole
            // three-piece stack.
            box.localPosition = new Vector3(0, box.localPosition.y + 51.12f, 0);
            objQueue.Enqueue(box);
            minY += 17.04F;
        }
	}
}
