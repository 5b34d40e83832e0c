/*
 * Stores a callback that OnPlayOverEvent runs once, and can deactivate its GameObject.
 */
using UnityEngine;

public class AnimaEvent_Compose : MonoBehaviour {

	private System.Action m_playOverEvent;

	void DisableGO () {
		this.gameObject.SetActive(false);
	}

	void OnPlayOverEvent () {
		if (m_playOverEvent != null) {
			m_playOverEvent();
			// Cleared so later calls skip it until set again.
			m_playOverEvent = null;
		}
	}

	public void SetPlayOverEvent (System.Action iPlayOverEvent) {
		m_playOverEvent = iPlayOverEvent;
	}
}
