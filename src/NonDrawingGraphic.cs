/*
 * A Graphic that builds an empty mesh and ignores dirty marks, so it draws nothing but can still
 * receive UI raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
