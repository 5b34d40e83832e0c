using UnityEngine;

// Simple script for destroying an object if another object collides with it.
public class DestroyOnTrigger : MonoBehaviour
{
	public string m_Tag = "Player";

	void OnTriggerEnter(Collider other)
	{
		// This is an exact, case-sensitive match against the other object's tag. The callback only
		// fires if one of the two colliders is a trigger.
		if (other.gameObject.tag == m_Tag)
			Destroy(gameObject);
	}
}
