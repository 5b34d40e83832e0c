/*
 * Keeps this object facing LookTarget every frame, with world up.
 */
using UnityEngine;

public class LookStoryCamera : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.LookAt(this.LookTarget, Vector3.up);
	}

	public Transform LookTarget;
}
