/*
 * Goddess icon. Awake hides the in-use, lock and name markers. SetGoddessData loads the goddess
 * picture inside a white quality frame, shows the marker that matches the goddess state, fills in
 * and shows the name, and syncs the selection highlight. ReFlashItemData applies the stored
 * goddess again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GoddessDataIcon : IconBase_new
{
	
	public GameObject m_inUse;
	public GameObject m_lock;
	public GameObject m_name;

	private Goddess m_goddess;
	
	private void Awake()
	{
		InitIconBase();
		m_inUse = GetGO (transform, "Using");
		m_inUse.SetActive (false);

		m_lock = GetGO (transform, "Lock");
		m_lock.SetActive (false);

		m_name = GetGO (transform, "Text_name");
		m_name.SetActive (false);

		InitPosScale();
	}

	#region Function
	public void SetGoddessData(Goddess iData, Action<GameObject> iCallBack = null)
	{
		if( iData == null )
		{
			Debug.LogError("女神Prefab，SetData傳入物品資料是Null");
		}
		
		m_goddess = iData;
		
		//設定圖片
		{
			string t_frameName = RPSUtility.Logic.GetGeneralFrameAssetID (eQualityTypeData.White);
			ChangeIconAndQuality (iData.GoddessDataSetting.goddessIcon, t_frameName, iCallBack);
		}

		// A state not listed here leaves both markers as they were.
		switch (iData.goddessState) 
		{
		case eGoddessState.useing:
			m_inUse.SetActive (true);
			m_lock.SetActive (false);
			break;
		case eGoddessState.unlock:
			m_inUse.SetActive (false);
			m_lock.SetActive (false);
			break;
		case eGoddessState.locked:
			m_inUse.SetActive (false);
			m_lock.SetActive (true);
			break;
		}

		m_icon_Select_Light.SetActive(m_selected);

		m_name.GetComponent<Text> ().text = iData.GoddessDataSetting.goddessName;
		m_name.SetActive (true);

		InitPosScale();
	}
	
	public Goddess GetGoddessData()
	{
		if( m_goddess == null )
		{
			Debug.LogError("女神Prefab，物品資料是Null");
		}
		
		return m_goddess;
	}
	
	public void ReFlashItemData(Action<GameObject> iCallback = null)
	{
		SetGoddessData(m_goddess, iCallback);
	}
	#endregion

}
