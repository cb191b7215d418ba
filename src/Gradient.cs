/*
 * Tints a UI graphic with a vertical two-colour gradient. ModifyMesh takes the mesh as a flat
 * triangle list, and ModifyVertices finds the lowest and highest y and recolours each vertex by
 * its height. The list is then written back as the new mesh. With AlphaEnable off, both colours
 * take their alpha from the first vertex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField] Color32 topColor = Color.white;
    [SerializeField] Color32 bottomColor = Color.black;
    [SerializeField] bool AlphaEnable = true;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
        List<UIVertex> vertexs = new List<UIVertex>();
        vh.GetUIVertexStream(vertexs);

        ModifyVertices(vertexs);

        // Clearing before re-adding replaces the mesh instead of appending a second copy of every
        // triangle.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexs);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive()) return;

        int count = vertexList.Count;
        if (count > 0)
        {
            float bottomY, topY;
            int i;
            float y;

            bottomY = vertexList[0].position.y;
            topY = vertexList[0].position.y;


            // Both bounds start from vertex 0, so one pass over the rest yields the vertical
            // extent.
            for (i = 1; i < count; i++)
            {
                y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }

            topColor = new Color32(topColor.r, topColor.g, topColor.b, AlphaEnable ? topColor.a : vertexList[0].color.a);
            bottomColor = new Color32(bottomColor.r, bottomColor.g, bottomColor.b, AlphaEnable ? bottomColor.a : vertexList[0].color.a);

            // Works in groups of six vertices, which is two triangles per quad; vertices after the
            // last full group keep their original colour.
            for (i = 0; i < vertexList.Count; i += 6)
            {
                if ((vertexList.Count - i) < 6) break;

                for (int k = i; k < i + 6; k++)
                {
                    // t is the vertex's height within the extent: with bottomY -50 and topY 50, a
                    // vertex at y 0 gets t 0.5, halfway between bottomColor and topColor.
                    ChangeColor(ref vertexList, k, Color32.Lerp(bottomColor, topColor, (vertexList[k].position.y - bottomY) / (topY - bottomY)));
                }
            }
        }
    }

    private void ChangeColor(ref List<UIVertex> verList, int index, Color color)
    {
        UIVertex vertex = verList[index];
        vertex.color = color;
        verList[index] = vertex;
    }
}
