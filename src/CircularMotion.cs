/*
 * Moves an object around a circle of Radius whose center sits Radius above its start position,
 * keeps its rotation fixed, and draws that circle as a red gizmo.
 */
using UnityEngine;

public class CircularMotion : MonoBehaviour {
    public float Radius;
    public float Speed;
    public bool Direction;

    private Vector3 Center;
    private Vector3 Axis;
    private Quaternion qua;

    void Start() {
        Center = new Vector3(transform.position.x, transform.position.y + Radius, transform.position.z);
        qua = transform.rotation;
        // The sign of z picks the orbit direction, and RotateAround turns the object 10 × Speed
        // degrees per second.
        Axis = new Vector3(0, 0, Direction ? Radius : -Radius);
    }

    void LateUpdate() {
        transform.RotateAround(Center, Axis, 10 * Time.deltaTime * Speed);
        // Restoring the start rotation cancels the spin that RotateAround adds, so only the
        // position orbits.
        transform.rotation = qua;
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Vector3 beginPoint = transform.position;
        Vector3 firstPoint = transform.position;
        for (float theta = 0; theta < 2 * Mathf.PI; theta += 0.1f) {
            float x = Radius * Mathf.Cos(theta);
            float y = Radius * Mathf.Sin(theta);
            Vector3 endPoint;
            if (Application.isPlaying) {
                endPoint = new Vector3(x + Center.x, y + Center.y, 0);
            } else {
                // Before play Center is not yet set, so the circle is worked out from the current
                // position.
                endPoint = new Vector3(x + transform.position.x, y + transform.position.y + Radius, 0);
            }
            if (theta == 0) {
                firstPoint = endPoint;
            } else {
                Gizmos.DrawLine(beginPoint, endPoint);
            }
            beginPoint = endPoint;
        }
        Gizmos.DrawLine(firstPoint, beginPoint);
    }
}
