/*
 * Recolours every vertex of a UI graphic's mesh into a vertical gradient from bottomColor to
 * topColor, with alpha scaled by OverAllAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextGradient")]
public class TextGradient : BaseMeshEffect
{
	public override void ModifyMesh(VertexHelper vh)
	{
		// A value of -1 marks an unset bound. The first pass finds the lowest and highest vertex
		// y.
		float minY = -1f;
		float maxY = -1f;
		for (int i = 0; i < vh.currentVertCount; i++)
		{
			UIVertex vertex = new UIVertex();
			vh.PopulateUIVertex(ref vertex, i);
			if (minY == -1f)
			{
				minY = vertex.position.y;
			}
			if (maxY == -1f)
			{
				maxY = vertex.position.y;
			}
			if (vertex.position.y > maxY)
			{
				maxY = vertex.position.y;
			}
			else if (vertex.position.y < minY)
			{
				minY = vertex.position.y;
			}
		}
		float height = maxY - minY;
		for (int j = 0; j < vh.currentVertCount; j++)
		{
			UIVertex vertex = new UIVertex();
			vh.PopulateUIVertex(ref vertex, j);
			// For example, with y ranging from -10 to 10, a vertex at 0 gets the midpoint colour.
			Color32 color = Color32.Lerp(this.bottomColor, this.topColor, (vertex.position.y - minY) / height);
			this.OverAllAlpha = ((this.OverAllAlpha <= 1f) ? this.OverAllAlpha : 1f);
			this.OverAllAlpha = ((this.OverAllAlpha >= 0f) ? this.OverAllAlpha : 0f);
			// OverAllAlpha is clamped into the range 0 to 1 and written back. An alpha of 200 at
			// 0.5 becomes 100.
			color = new Color32(color.r, color.g, color.b, (byte)((float)color.a * this.OverAllAlpha));
			vertex.color = color;
			vh.SetUIVertex(vertex, j);
		}
	}

	public Color32 topColor = Color.white;

	public Color32 bottomColor = Color.black;

	public float OverAllAlpha = 1f;
}
