/*
 * Moves a NavMeshAgent across off-mesh links by script instead of letting the agent cross them
 * itself. Start runs as a coroutine that checks once per frame whether the agent is on a link.
 * When it is, Start runs one of three movement coroutines chosen by m_Method and waits for it to
 * finish. It then calls CompleteOffMeshLink so the agent goes back to normal path following. Each
 * movement coroutine takes the link's end point and raises it by baseOffset, so the transform ends
 * at the agent's usual height above the mesh.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

// Custom Off-Mesh Link Movement
// The agent does not use the built-in code to traverse the Off-Mesh Link, but follows it manually.
[RequireComponent (typeof (NavMeshAgent))]
public class AgentLinkMover : MonoBehaviour
{
	/// <summary>
	/// m_Method is read each time a link is entered, so a change made in play mode takes effect at
	/// the next link.
	/// </summary>
	public OffMeshLinkMoveMethod m_Method = OffMeshLinkMoveMethod.Parabola;
	public AnimationCurve m_Curve = new AnimationCurve();

	IEnumerator Start()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		// Disable auto-traversal for off-mesh link
		// This also affects autoTraverseOffMeshLink toggle as seen from inspector.
		agent.autoTraverseOffMeshLink = false;
		while (true)
		{
			if (agent.isOnOffMeshLink)
			{
				if (m_Method == OffMeshLinkMoveMethod.NormalSpeed)
					yield return StartCoroutine(NormalSpeed(agent));
				else if (m_Method == OffMeshLinkMoveMethod.Parabola)
					yield return StartCoroutine(Parabola(agent, 2.0f, 0.5f));
				else if (m_Method == OffMeshLinkMoveMethod.Curve)
					yield return StartCoroutine(Curve(agent, 0.5f));
				// The agent stays on the link until this call, so without it isOnOffMeshLink would
				// stay true and the same link would be crossed again.
				agent.CompleteOffMeshLink();
			}
			// Waiting one frame per pass keeps the endless loop from blocking the main thread.
			yield return null;
		}
	}

	IEnumerator NormalSpeed(NavMeshAgent agent)
	{
		OffMeshLinkData data = agent.currentOffMeshLinkData;
		Vector3 endPos = data.endPos + Vector3.up * agent.baseOffset;
		// MoveTowards returns the target exactly once it is within one step, so this equality
		// check ends the loop on arrival.
		while (agent.transform.position != endPos)
		{
			agent.transform.position = Vector3.MoveTowards(agent.transform.position, endPos, agent.speed * Time.deltaTime);
			yield return null;
		}
	}

	IEnumerator Parabola(NavMeshAgent agent, float height, float duration)
	{
		OffMeshLinkData data = agent.currentOffMeshLinkData;
		Vector3 startPos = agent.transform.position;
		Vector3 endPos = data.endPos + Vector3.up * agent.baseOffset;
		float normalizedTime = 0.0f;
		while (normalizedTime < 1.0f)
		{
			// 4h(t − t²) is 0 at both ends and peaks at h when t is 0.5; with height 2, t = 0.5
			// gives 2 × 4 × 0.25 = 2 units above the straight line.
			float yOffset = height * 4.0f * (normalizedTime - normalizedTime * normalizedTime);
			agent.transform.position = Vector3.Lerp(startPos, endPos, normalizedTime) + yOffset * Vector3.up;
			// Dividing by duration makes t reach 1 after about duration seconds; with 0.5 that is
			// roughly half a second, whatever the frame rate.
			normalizedTime += Time.deltaTime / duration;
			yield return null;
		}
	}

	IEnumerator Curve(NavMeshAgent agent, float duration)
	{
		OffMeshLinkData data = agent.currentOffMeshLinkData;
		Vector3 startPos = agent.transform.position;
		Vector3 endPos = data.endPos + Vector3.up * agent.baseOffset;
		float normalizedTime = 0.0f;
		while (normalizedTime < 1.0f)
		{
			// The curve's value at t is used directly as the height above the straight
			// start-to-end line, so its keys should span t from 0 to 1.
			float yOffset = m_Curve.Evaluate(normalizedTime);
			agent.transform.position = Vector3.Lerp(startPos, endPos, normalizedTime) + yOffset * Vector3.up;
			normalizedTime += Time.deltaTime / duration;
			yield return null;
		}
	}
}
