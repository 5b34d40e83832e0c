/*
 * Toggles a button's on-state object and sets its label text; a new instance starts with the
 * on-state object hidden.
 */
using UnityEngine;

public class OnOffBtnLayout {

	private GameObject m_onState;
	private GameObject m_txtGobj;

	public OnOffBtnLayout (GameObject iOnState, GameObject iTxtGobj) {
		m_onState = iOnState;
		m_txtGobj = iTxtGobj;

		OffState ();
	}

	public void OnState() {
		m_onState.SetActive (true);
	}

	public void OffState() {
		m_onState.SetActive (false);
	}

	public void SetLableTxt( string iTxt ) {
		m_txtGobj.SetText (iTxt);
	}
}
