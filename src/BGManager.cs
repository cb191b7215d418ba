/*
 * After each frame's movement, places the background at the player's position, with x clamped to
 * the game manager's boundary, y clamped to MinY–MaxY, and z fixed at -50.
 */
using UnityEngine;

public class BGManager : MonoBehaviour {
    private GameManager Instance;

    public float MinY;
    public float MaxY;

    void Start () {
        Instance = GameManager.Instance;
	}

    void LateUpdate() {
        transform.position = new Vector3(
            Mathf.Clamp(Instance.Player.position.x, Instance.boundary.xMin, Instance.boundary.xMax),
            Mathf.Clamp(Instance.Player.position.y, MinY, MaxY),
             -50);
    }
}
