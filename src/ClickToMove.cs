using UnityEngine;
using UnityEngine.AI;

// Move the player to what the mouse hit
[RequireComponent(typeof(NavMeshAgent))]
public class ClickToMove : MonoBehaviour
{
	NavMeshAgent m_Agent;
	RaycastHit m_HitInfo = new RaycastHit();

	void Start()
	{
		m_Agent = GetComponent<NavMeshAgent>();
	}

	void Update()
	{
		// Left-clicks with left Shift held are left alone.
		if (Input.GetMouseButtonDown(0) &&	// is the left mouse button down?
			!Input.GetKey(KeyCode.LeftShift))	// is the left shift key up?
		{
			// Camera.main requires a camera tagged MainCamera. The raycast has no layer mask, and
			// a miss leaves the destination unchanged.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray.origin, ray.direction, out m_HitInfo))
				m_Agent.destination = m_HitInfo.point;
		}
	}
}
