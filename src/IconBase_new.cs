/*
 * Shared base for item icons. InitIconBase finds the picture, preset, highlight and quality-frame
 * children, and it must run before the other methods. ChangeIconAndQuality swaps the picture and
 * the frame through asynchronous prefab loads. BtnCallback sets what a tap or long press on the
 * picture and frame does. The selected property keeps the flag and its highlight in step, and
 * OnBtnClick toggles it when m_isShowSelect is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IconBase_new : UIViewBase
{
	protected GameObject m_icon;
	protected GameObject m_iconParent;
	protected GameObject m_preset;
	protected GameObject m_icon_Select_Light;
	protected GameObject m_quality;
	protected GameObject m_qualityParent;
	protected GameObject m_star;
	protected System.Action m_clickCommand;

	protected bool m_isShowSelect;
	protected bool m_selected;

	protected void InitIconBase()
	{
		m_iconParent = GetGO(transform, "icon_Photo");
		// An existing child under the picture root becomes the current icon. With no child, m_icon
		// stays null and BtnCallback returns early.
		if(m_iconParent.transform.childCount > 0)
		{
			m_icon = m_iconParent.transform.GetChild(0).gameObject;
		}
		else
		{
			m_icon = null;
		}
		
		m_preset = GetGO(transform, "Preset_img");
		
		m_icon_Select_Light = GetGO(transform, "icon_bgLight");
		m_icon_Select_Light.SetActive(false);
		
		m_qualityParent = GetGO(transform, "icon_Qualitybox");
		if(m_qualityParent.transform.childCount > 0)
		{
			m_quality = m_qualityParent.transform.GetChild(0).gameObject;
		}
	}

	public bool selected
	{
		get { return m_selected; }
		set
		{
			// The highlight is touched only when the value actually changes.
			if (value != m_selected)
			{
				m_selected = value;
				m_icon_Select_Light.SetActive(m_selected);
			}
		}
	}

	protected void ChangeIconAndQuality(string iIconAssetID, string iQualityAssetID, Action<GameObject> iCallback)
	{
		// "-1" means no picture: only the frame is reloaded, and the current picture stays.
		if (iIconAssetID == "-1")
		{
			ChangeQualityIcon(iQualityAssetID, iCallback);
			return;
		}
		// The loaded picture is handed to the GameObject overload, which also reloads the frame.
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iIconAssetID, (GameObject _Go) => {ChangeIconAndQuality(_Go, iQualityAssetID, iCallback); }, false);
	}
	
	protected void ChangeIconAndQuality(GameObject iIconGO, string iQualityAssetID, Action<GameObject> iCallback)
	{
		ChangeQualityIcon(iQualityAssetID, iCallback);

		if (iIconGO == null) {
			return;
		}

		GameObject t_oldIcon = null;
		if( m_iconParent != null )
		{
			if( m_iconParent.transform.childCount > 0 )
			{
				// The index loop works because Unity defers Destroy to the end of the frame, so
				// childCount does not shrink while the loop runs.
				for(int i=0; i< m_iconParent.transform.childCount; i++)
				{
					t_oldIcon = m_iconParent.transform.GetChild(i).gameObject;
					Destroy(t_oldIcon);
				}
			}
			m_icon = iIconGO;
			m_icon.GetComponent<Image>().raycastTarget = true;
			Utility.AddChild(m_icon, m_iconParent, false);
			// The placeholder image is hidden once a real picture is attached.
			m_preset.SetActive(false);
		}
		else
		{
			// Without a picture root the loaded object has nowhere to go, so it is destroyed.
			Destroy(iIconGO);
		}
	}

	
	private void ChangeQualityIcon(string iQualityAssetID, Action<GameObject> iCallback)
	{
		// An empty ID keeps the current frame and passes null to the callback.
		if (iQualityAssetID == string.Empty) {
			if (iCallback != null) {
				iCallback (null);
			}
			return;
		}
		if( m_qualityParent != null && m_qualityParent.transform.childCount > 0 )
		{
			for(int i=0; i< m_qualityParent.transform.childCount; i++)
			{
				Destroy(m_qualityParent.transform.GetChild(i).gameObject);
			}
		}

		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iQualityAssetID, (GameObject _Go) => {
				// The new frame becomes m_quality, so later BtnCallback calls act on it.
				m_quality = _Go;
				if(iCallback != null)
				{
					iCallback(_Go);
				}
			}, m_quality, m_qualityParent, false, false);
	}
	

	protected void InitPosScale()
	{
		transform.localPosition = Vector3.zero;
		GetComponent<RectTransform>().localScale = Vector3.one;
	}

	protected void OnBtnClick(bool iBtnStatus, int iEnumOnBtnClick)
	{
		// When selection display is on, each tap toggles selected before the command runs.
		if (m_isShowSelect) {
			selected = !selected;
		}

		if (m_clickCommand == null) 
		{
			return;
		}

		m_clickCommand ();
	}

	/// <summary>
	/// Passes null to iCallBack before any checks, then returns without wiring anything if either
	/// the picture or the frame is missing.
	/// </summary>
	protected void BtnCallback(bool iShowDetail, int iID, int iSID, System.Action<UnityEngine.GameObject> iCallBack = null, string iTeachID="-1")
	{
		if(iCallBack != null)
		{
			iCallBack(null);
		}

		if( m_icon == null )
		{
			return;
		}

		if( m_quality == null )
		{
			return;
		}
		// Both images first stop catching raycasts, so with no detail and no command the icon
		// ignores taps.
		m_icon.GetComponent<Image>().raycastTarget = false;
		m_quality.GetComponent<Image>().raycastTarget = false;

		
		// Detail mode adds or refreshes a long-press tip on both images, with m_clickCommand
		// handling taps. It also sets the frame's input ID, which requires the frame to already
		// carry ClickAndLongPress_ComplexEvent_Old.
		if( iShowDetail ) // 要出現詳細資訊
		{
			m_icon.GetComponent<Image>().raycastTarget = true;
			m_quality.GetComponent<Image>().raycastTarget = true;

			if(m_icon.GetComponent<Global_MainUI_LongPress_Tip>() == null)
			{
				m_icon.AddComponent<Global_MainUI_LongPress_Tip>().SetData(iID, iSID, m_clickCommand, m_icon);
			}
			else
			{
				m_icon.GetComponent<Global_MainUI_LongPress_Tip>().SetData(iID, iSID, m_clickCommand, m_icon);
			}

			if(m_quality.GetComponent<Global_MainUI_LongPress_Tip>() == null)
			{
				m_quality.AddComponent<Global_MainUI_LongPress_Tip>().SetData(iID, iSID, m_clickCommand, m_quality);
			}
			else
			{
				m_quality.GetComponent<Global_MainUI_LongPress_Tip>().SetData(iID, iSID, m_clickCommand, m_quality);
			}

			m_quality.GetComponent<ClickAndLongPress_ComplexEvent_Old>().Click_InputID = iTeachID;
		}
		else if( m_clickCommand != null )// 沒有詳細資訊，但有UI行為
		{
			m_icon.GetComponent<Image>().raycastTarget = true;
			m_quality.GetComponent<Image>().raycastTarget = true;

			// An existing click component is reused, so calling again on the same icon keeps a single
			// click handler.
			m_quality.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, this.OnBtnClick, "-1");
		
			m_icon.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, this.OnBtnClick, "-1");

			m_quality.GetComponent<BtnClickEvent>().InputID = iTeachID;
		}
	}
	/// <summary>
	/// Same wiring as the non-generic overload, but it passes iCustomObj to iBtnCommand. Unlike
	/// that overload, iCallBack runs only when both the picture and the frame exist.
	/// </summary>
	protected void BtnCallback<T>(T iCustomObj, bool iShowDetail, int iID, int iSID, System.Action<bool, T> iBtnCommand=null, System.Action<UnityEngine.GameObject> iCallBack = null, string iTeachID="-1")
	{
		if( m_icon == null )
		{
			return;
		}
		
		if( m_quality == null )
		{
			return;
		}

		if(iCallBack != null)
		{
			iCallBack(null);
		}

		m_icon.GetComponent<Image>().raycastTarget = false;
		m_quality.GetComponent<Image>().raycastTarget = false;
		
		if( iShowDetail  ) // 要出現詳細資訊
		{
			m_icon.GetComponent<Image>().raycastTarget = true;
			m_quality.GetComponent<Image>().raycastTarget = true;
			
			if(m_icon.GetComponent<Global_MainUI_LongPress_Tip>() == null)
			{
				m_icon.AddComponent<Global_MainUI_LongPress_Tip>().SetData<T>(iID, iSID, iCustomObj, iBtnCommand, m_icon);
			}
			else
			{
				m_icon.GetComponent<Global_MainUI_LongPress_Tip>().SetData<T>(iID, iSID, iCustomObj, iBtnCommand, m_icon);
			}
			
			if(m_quality.GetComponent<Global_MainUI_LongPress_Tip>() == null)
			{
				m_quality.AddComponent<Global_MainUI_LongPress_Tip>().SetData<T>(iID, iSID, iCustomObj, iBtnCommand, m_quality);
			}
			else
			{
				m_quality.GetComponent<Global_MainUI_LongPress_Tip>().SetData<T>(iID, iSID, iCustomObj, iBtnCommand, m_quality);
			}
			
			m_quality.GetComponent<ClickAndLongPress_ComplexEvent_Old>().Click_InputID = iTeachID;
		}
		else if( iBtnCommand != null )// 沒有詳細資訊，但有UI行為
		{
			m_icon.GetComponent<Image>().raycastTarget = true;
			m_quality.GetComponent<Image>().raycastTarget = true;
			
			m_quality.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<T>(iCustomObj, iBtnCommand, "-1");
			
			m_icon.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<T>(iCustomObj, iBtnCommand, "-1");
			
			m_quality.GetComponent<BtnClickEvent>().InputID = iTeachID;
		}
	}

}
