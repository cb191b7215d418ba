using UnityEngine;

/// <summary>
/// Scrolls its renderer's texture from the time tempTime was last set.
/// </summary>
public class UVScroller : MonoBehaviour
{
    public static float tempTime;
    public Vector2 speed;

    Renderer uvRenderer;

    void Awake() {
        uvRenderer = GetComponent<Renderer>();
    }

    void Update() {
        if (uvRenderer != null) {
            uvRenderer.material.mainTextureOffset = speed * (Time.time - tempTime);
        }
    }
}
