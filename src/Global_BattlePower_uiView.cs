/*
 * Pop-up that shows a change in battle power. ShowFightingForce precomputes one value per frame
 * from the old power to the new one. LateUpdate writes one entry per frame, followed by a coloured
 * difference suffix. A timed Close hides the view 1.5 seconds later.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
public class Global_BattlePower_uiView : MainUIBase
{
	private Text m_forceText;
	private string m_changeString;

	private int[] m_ary_BattlePower = new int[0];
	private int m_battlePowerIdx = 0;
	private int m_lastPowerValue = 0;

	public override void OnCreateUISend (params object[] iObjects)
	{
	}

	public override void OnUpdateUI (Type iDestroyUIClassType, params object[] iObject)
	{
	}

	public override void OnEscKeyCalled ()
	{
	}

	public override void OnUIMessage (params object[] iObject)
	{
	}

	public override void OnDirectlyCloseThisUI ()
	{
		Destroy (gameObject);
	}

	private void Awake()
	{
		m_forceText = GetGO ("BattlePower_Number").GetComponent<Text> (); 
	}

	private void Start()
	{
		UIInitEnd ();
	}

	public void ShowFightingForce(int iBeforeForce, int iAfterForce)
	{
		if (iBeforeForce == iAfterForce) 
		{
			return;
		}

		// Cancels a pending Close, so a repeated call restarts the 1.5 second timer.
		CancelInvoke ();

		//第一版戰鬥力Ui表現還原，如果要改成當初第二版的ㄞ鬥力表現把設定改回藍色與＋號即可，若要0.7秒塊可以把極限值改為0.7
		string t_str_plus = "#8CFF88FF";
		string t_str_minus = "#EA4456FF";
		string t_str_difValue = "<color={0}>({1}{2})</color>";
		int t_dif = iAfterForce - iBeforeForce;
		int t_difAbs = Mathf.Abs (t_dif);

		if (t_dif > 0) 
		{
			m_changeString = string.Format (t_str_difValue, t_str_plus, "+", t_difAbs);
		} 
		else if (t_dif < 0) 
		{
			m_changeString = string.Format (t_str_difValue, t_str_minus, "-", t_difAbs);
		} 
		else 
		{
			m_changeString = string.Empty;
		}

		//如果要以兩秒塊改為0.9
		m_battlePowerIdx = 0;
		// Setting this to -1 forces LateUpdate to write the first entry.
		m_lastPowerValue = -1;

		//0.9秒時達成顯示最終戰鬥力 減1 是扣除0秒 初始化 創造出駄筷陣列
		int t_SecondValue = Mathf.Max (1, decimal.ToInt32 (new decimal (0.9f / (Time.deltaTime > 0f ? Time.deltaTime : 0.9f))));
		int t_SecondValueMinusOne = t_SecondValue - 1;
		m_ary_BattlePower = new int[t_SecondValue];

		//設定陣列頭與尾
		m_ary_BattlePower [0] = iBeforeForce;
		m_ary_BattlePower [t_SecondValueMinusOne] = iAfterForce;

		//計算所有中間幀數
		float t_perFrame = t_dif / (float)(t_SecondValue - 1);
		for ( int t_Idx = 1 ; t_Idx < t_SecondValueMinusOne; t_Idx ++ )
		{
			m_ary_BattlePower[t_Idx]  = Mathf.RoundToInt( iBeforeForce + t_Idx*t_perFrame );
		}

		gameObject.SetActive ( true );
		Invoke ("Close", 1.5f);
	}

	private void Close ()
	{
		gameObject.SetActive( false );
	}

	private void LateUpdate()
	{
		// Stops once it is past the last entry, so the final value stays on screen.
		if (m_battlePowerIdx < m_ary_BattlePower.Length) 
		{
			int t_Now = m_ary_BattlePower [m_battlePowerIdx];
			if(m_lastPowerValue != t_Now)
			{
				m_lastPowerValue = t_Now;
				m_forceText.text = t_Now + m_changeString;
			}
			m_battlePowerIdx++;
		}
	}

}
