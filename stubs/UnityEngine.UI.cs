// Stand-in for Unity's UI components (UnityEngine.UI): texts, images, buttons and mesh effects as
// plain state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI {

public class Graphic : MonoBehaviour {
    public Color color = Color.white;
}

public class Text : Graphic {
    public string text = "";
    public Font font;
}

public class Image : Graphic {
    public Sprite sprite;
    public float fillAmount = 1f;
}

public class Button : MonoBehaviour {
    public bool interactable = true;
}

public struct UIVertex {
    public Vector3 position;
    public Color32 color;
}

// Holds a triangle stream.
public class VertexHelper {
    readonly List<UIVertex> stream = new List<UIVertex>();
    public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
    public void Clear() { stream.Clear(); }
    public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
}

public abstract class BaseMeshEffect : MonoBehaviour {
    public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    public abstract void ModifyMesh(VertexHelper vh);
}
}
