/*
 * Gem icon built on the shared icon base. Awake sets up the base references, hides the selection
 * tick and attaches a star controller to the StarAll child. SetGemData stores the gem, syncs the
 * highlight with the current selection and resets the icon's position and scale.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GemstoneDataIcon : IconBase_new
{

	private GameObject m_selectedGemstone;
	private Gem m_gemstoneData;
	
	private void Awake()
	{
		InitIconBase();
		m_selectedGemstone = GetGO(transform, "Select_Tick");
		m_selectedGemstone.SetActive(false);

		m_star = GetGO (transform, "StarAll");
		m_star.AddComponent<StarAll> ();
		InitPosScale();
	}

	#region Function
	public void SetGemData(Gem iData, Action<GameObject> iCallBack = null, Action iBtnCommand = null, bool iShowDetail = true)
	{
		// A null gem is only logged, and the method still stores it.
		if( iData == null )
		{
			Debug.LogError("物品Prefab，SetData傳入物品資料是Null");
		}

		m_gemstoneData = iData;
		m_clickCommand = iBtnCommand;
		m_icon_Select_Light.SetActive(m_selected);

		SetEmbellish ();

		InitPosScale();
	}

	public void SetGemData<T>(T iCustomObj, Gem iData, System.Action<UnityEngine.GameObject> iCallBack = null, System.Action<bool, T> iBtnCommand=null, bool iShowDetail = true)
	{
		if( iData == null )
		{
			Debug.LogError("物品Prefab，SetData傳入物品資料是Null");
		}

		m_gemstoneData = iData;
		// Only the non-generic overload stores a click command; this overload leaves
		// m_clickCommand as it was.
		m_icon_Select_Light.SetActive(m_selected);

		SetEmbellish ();

		InitPosScale();
	}

	public Gem GetGemData()
	{
		if( m_gemstoneData == null )
		{
			Debug.LogError("寶珠Prefab，寶珠資料是Null");
		}

		return m_gemstoneData;
	}

	public void SetEmbellish()
	{

	}

	/// <summary>
	/// The tick is separate from the base selected flag and its highlight light.
	/// </summary>
	public void SelectedGemstone(bool iSelected)
	{
		m_selectedGemstone.SetActive (iSelected);
	}

	#endregion

}
