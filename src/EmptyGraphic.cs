using UnityEngine.UI;

/// <summary>
/// Invisible raycast target: it takes pointer hits but draws nothing.
/// </summary>
public class EmptyGraphic : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
