using UnityEngine;

// Enable a behaviour while the rigidbody is asleep and disable it while the rigidbody is awake.
public class EnableIffSleeping : MonoBehaviour
{
	public Behaviour m_Behaviour;
	Rigidbody m_Rigidbody;

	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
	}

	void Update()
	{
		// With no Rigidbody or no behaviour assigned, this does nothing.
		if (m_Rigidbody == null || m_Behaviour == null)
			return;

		// Enabled is written only when it differs from the sleep state, which is checked every
		// frame.
		if (m_Rigidbody.IsSleeping() && !m_Behaviour.enabled)
			m_Behaviour.enabled = true;
		if (!m_Rigidbody.IsSleeping() && m_Behaviour.enabled)
			m_Behaviour.enabled = false;
	}
}
