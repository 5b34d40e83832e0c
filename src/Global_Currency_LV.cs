/*
 * Shows the player's level in "LV_Text" and rewrites the text only when the level changes.
 */
using UnityEngine.UI;
using UnityEngine;


public class Global_Currency_LV : UIViewBase {
	/// <summary>
	/// -1 forces a redraw on the first frame.
	/// </summary>
	int m_last_showLv = -1;

	void Update()
	{
		if (m_last_showLv!=Singleton<PlayerModule>.Ins.lv) {
			m_last_showLv = Singleton<PlayerModule>.Ins.lv;
			GetGO ("LV_Text").GetComponent<Text> ().text = m_last_showLv.ToString();
		}
	}
}
