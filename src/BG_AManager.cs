/*
 * Gives the mountain and water layers vertical parallax as this object rises: each layer follows
 * the rise minus a fraction of it, so a larger divisor makes that layer track the rise more
 * closely.
 */
using UnityEngine;

public class BG_AManager : MonoBehaviour {
    public Transform Mountain1;
    public Transform Mountain2;
    public Transform Mountain3;
    public Transform Water;

    private float InitY;

    private float Mountain1_y;
    private float Mountain2_y;
    private float Mountain3_y;
    private float Water_y;

    void Start () {
        InitY = transform.position.y;

        Mountain1_y = Mountain1.position.y;
        Mountain2_y = Mountain2.position.y;
        Mountain3_y = Mountain3.position.y;
        Water_y = Water.position.y;
    }

    void LateUpdate() {
        // For a 30-unit rise, Mountain1 moves up 29 and Water moves up 28, so the water lags most
        // and looks nearest.
        float newCamY = transform.position.y - InitY;

        Mountain1.position = new Vector3(Mountain1.position.x, Mountain1_y + newCamY - newCamY / 30.0f, Mountain1.position.z);

        Mountain2.position = new Vector3(Mountain2.position.x, Mountain2_y + newCamY - newCamY / 70.0f, Mountain2.position.z);

        Mountain3.position = new Vector3(Mountain3.position.x, Mountain3_y + newCamY - newCamY / 100.0f, Mountain3.position.z);

        Water.position = new Vector3(Water.position.x, Water_y + newCamY - newCamY / 15.0f, Water.position.z);
    }
}
