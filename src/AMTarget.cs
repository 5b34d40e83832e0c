/*
 * Draws an orange editor gizmo sphere at this object's position, sized from gizmo_size.
 */
using UnityEngine;

public class AMTarget : MonoBehaviour
{
	public float gizmo_size = 0.1f;
	
	void  OnDrawGizmos ()
	{
		Gizmos.color = new Color(0.9607843f,0.4196078f,0.1176471f,1.000f);
		// Radius scales linearly with gizmo_size, so the default 0.1 gives 0.2 and 0.05 gives 0.1.
		Gizmos.DrawSphere(transform.position, 0.2f*(gizmo_size/0.1f));
	}

}
