/*
 * Shows the player's vip value in "HV_Text" and rewrites the text only when that value changes.
 */
using UnityEngine.UI;
using UnityEngine;


public class Global_Currency_HV : UIViewBase{

	/// <summary>
	/// -1 forces a redraw on the first frame.
	/// </summary>
	int m_last_showHV = -1;

	void Update()
	{
		if (m_last_showHV!=Singleton<PlayerModule>.Ins.vip) {
			m_last_showHV = Singleton<PlayerModule>.Ins.vip;
			GetGO ("HV_Text").GetComponent<Text> ().text = m_last_showHV.ToString();
		}
	}
	
}
