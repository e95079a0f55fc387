/*
 * Recolours a UI graphic's mesh with a two-colour gradient. ModifyMesh copies the vertex stream,
 * finds its extent along the chosen axis, and maps each vertex's position to a fraction of that
 * extent, shifted by Offset. It then blends StartColor and EndColor by that fraction and writes
 * the stream back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField] public Type GradientType = Type.Vertical;
    
    [Range(-1.5f, 1.5f)]
    [SerializeField] public float Offset = 0;
    [SerializeField] public Color StartColor = Color.white;
    [SerializeField] public Color EndColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> list = new List<UIVertex>();
        // Works on a copied list, so the recoloured vertices only take effect once they are added
        // back at the end.
        vh.GetUIVertexStream(list);

        var count = list.Count;
        if (count == 0)
        {
            return;
        }

        switch (GradientType)
        {
            case Type.Vertical:
                float yMax = list[0].position.y;
                float yMin = list[0].position.y;
                float current = 0;
                // The scan starts from the first vertex's value, so index 0 is skipped here and
                // the else-if still catches minima.
                for (int i = count - 1; i >= 1; i--)
                {
                    current = list[i].position.y;
                    if (current > yMax)
                    {
                        yMax = current;
                    }
                    else if (current < yMin)
                    {
                        yMin = current;
                    }
                }
                // Holds the reciprocal of the span, so each vertex needs a multiply instead of a
                // divide.
                float uiElementHeight = 1 / (yMax - yMin);
                for (int i = count - 1; i >= 0; i--)
                {
                    UIVertex uiVertex = list[i];
                    // Color32.Lerp clamps t to 0..1. With yMin 0 and yMax 100, a vertex at y 50
                    // gets t 0.5; with Offset 0.5 it gets 0 and is pure EndColor. The bottom edge
                    // is EndColor and the top is StartColor.
                    uiVertex.color = Color32.Lerp(EndColor, StartColor, (uiVertex.position.y - yMin) * uiElementHeight - Offset);
                    list[i] = uiVertex;
                }
                break;
            case Type.Horizontal:
                float xMax = list[0].position.x;
                float xMin = list[0].position.x;
                current = 0;
                for (int i = count - 1; i >= 1; i--)
                {
                    current = list[i].position.x;
                    if (current > xMax)
                    {
                        xMax = current;
                    }
                    else if (current < xMin)
                    {
                        xMin = current;
                    }
                }
                uiElementHeight = 1 / (xMax - xMin);
                for (int i = count - 1; i >= 0; i--)
                {
                    UIVertex uiVertex = list[i];
                    // The colour order is the reverse of the vertical case, so the left edge is
                    // StartColor and the right edge is EndColor.
                    uiVertex.color = Color32.Lerp(StartColor, EndColor, (uiVertex.position.x - xMin) * uiElementHeight - Offset);
                    list[i] = uiVertex;
                }
                break;

            default:
                break;
        }

        vh.AddUIVertexTriangleStream(list);
    }

    public enum Type
    {
        Vertical,
        Horizontal
    }
}
