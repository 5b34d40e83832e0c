using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]
public class ImageTeldatia_PolygonTouch : Image
{
	private PolygonCollider2D _polygon;

	private PolygonCollider2D polygon
	{
		get
		{
			// Looks up the collider once and caches it.
			if (_polygon == null)
			{
				_polygon = GetComponent<PolygonCollider2D>();
			}
			return _polygon;
		}
	}

	/// <summary>
	/// Clicks count only inside the polygon collider, not the whole rect. The screen point is
	/// mapped into world space through eventCamera, or used as is when there is no camera.
	/// </summary>
	public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		Vector3 worldPoint = eventCamera != null ? eventCamera.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
		return polygon.OverlapPoint(worldPoint);
	}
}
