/*
 * Draws a filled pentagon as a UI graphic, shaped like a radar chart. Awake stores five fixed
 * corner positions, Set5Value scales each corner by a rate, and OnPopulateMesh builds three
 * triangles from the scaled corners. Update marks the graphic dirty every frame so new rates show.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class RadarImage : Image {
	Vector3[]	Default_5Vertex = new Vector3[5];
	/// <summary>
	/// Stays all zero until Set5Value runs, so the mesh collapses to a point before then.
	/// </summary>
	Vector3[]	Role_5Vertex = new Vector3[5];
	
	protected override void Awake() {
		base.Awake();
		Default_5Vertex[0] = new Vector3(-49.6f, 10.5f, 0);
		Default_5Vertex[1] = new Vector3(-0.3f, 46.5f, 0);
		Default_5Vertex[2] = new Vector3(49.0f, 10.5f, 0);
		Default_5Vertex[3] = new Vector3(30.3f, -47.7f, 0);
		Default_5Vertex[4] = new Vector3(-30.9f, -47.7f, 0);
	}

	void Update () {
		SetNativeSize ();
		SetAllDirty ();
	}

	/// <param name="iRate_Top">Top rate.</param>
	/// <param name="iRate_RightUp">Right up rate.</param>
	/// <param name="iRate_LeftUp">Left up rate.</param>
	/// <param name="iRate_LeftDown">Left down rate.</param>
	/// <param name="iRate_RightDown">Right down rate.</param>
	public void Set5Value (float iRate_Top, float iRate_RightUp, float iRate_LeftUp, float iRate_LeftDown, float iRate_RightDown)
	{
		// Each corner scales toward the origin; for example, a top rate of 0.5 moves corner 1 from
		// (-0.3, 46.5) to (-0.15, 23.25).
		Role_5Vertex[0] = Default_5Vertex[0] * iRate_LeftUp;
		Role_5Vertex[1] = Default_5Vertex[1] * iRate_Top;
		Role_5Vertex[2] = Default_5Vertex[2] * iRate_RightUp;
		Role_5Vertex[3] = Default_5Vertex[3] * iRate_RightDown;
		Role_5Vertex[4] = Default_5Vertex[4] * iRate_LeftDown;
	}
	
	protected override void OnPopulateMesh (VertexHelper vh)
	{
		Color32 color32 = color;
		
		vh.Clear ();
		vh.AddVert (Role_5Vertex[0], color32, Vector2.zero);
		vh.AddVert (Role_5Vertex[1], color32, Vector2.zero);
		vh.AddVert (Role_5Vertex[2], color32, Vector2.zero);
		vh.AddVert (Role_5Vertex[3], color32, Vector2.zero);
		vh.AddVert (Role_5Vertex[4], color32, Vector2.zero);

		// All three triangles share corner 2, fanning out from it to cover the pentagon.
		vh.AddTriangle (0, 1, 2);
		vh.AddTriangle (2, 3, 4);
		vh.AddTriangle (2, 4, 0);
	}
}
