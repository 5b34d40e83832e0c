/*
 * Gives a particle system's renderer a sorting order one above its nearest ancestor Canvas. Update
 * climbs the parent chain, and once a Canvas is found, later frames do nothing.
 */
using UnityEngine;

public class AutoSetParticleLayer : MonoBehaviour
{
	private void Awake()
	{
		this.ps = base.GetComponent<ParticleSystem>();
		this.m_currentTf = base.transform;
	}

	private void Update()
	{
		if (this.ps == null)
		{
			return;
		}
		if (this.alreadySetted)
		{
			return;
		}
		// The search starts at the parent, so a Canvas on this object is ignored. For example, a
		// Canvas with sortingOrder 3 gives the particles sortingOrder 4.
		for (;;)
		{
			this.m_currentTf = this.m_currentTf.parent;
			if (this.m_currentTf == null)
			{
				return;
			}
			Canvas canvas = this.m_currentTf.GetComponent<Canvas>();
			if (canvas != null)
			{
				Renderer particleRenderer = base.GetComponent<Renderer>();
				if (particleRenderer == null)
				{
					return;
				}
				particleRenderer.sortingLayerName = "Default";
				particleRenderer.sortingOrder = canvas.sortingOrder + 1;
				// The loop stops at the first match, so the nearest Canvas wins.
				this.alreadySetted = true;
				break;
			}
		}
	}

	private ParticleSystem ps;

	private bool alreadySetted;

	private Transform m_currentTf;
}
