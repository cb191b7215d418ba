using UnityEngine;

public class PositionLock : MonoBehaviour
{
    public bool LockX = false;
    public bool LockY = false;
    public bool LockZ = false;
    Vector3 position;
    // Use this for initialization
    void Start () {
        position = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // This runs in LateUpdate so it overrides movement made during Update; locked axes return
        // to their Start position.
        transform.position = new Vector3(LockX ? position.x : transform.position.x, LockY ? position.y:transform.position.y, LockZ ? position.z : transform.position.z);
	}
}
