/*
 * Header bar with a return button, a title and an info button. Awake finds the three children and
 * hides the info button until AddInfoBtnEvent gives it a handler.
 */
using UnityEngine;
using System;

public class ReturnBtnScript : UIViewBase 
{
	GameObject Return_Btn;
	GameObject SysTitle_Text;
	GameObject InfoBtn;
	/// <summary>
	/// Stays Home unless the enum overload of SetReturnBtnTitleName sets it; the string overload
	/// leaves it unchanged.
	/// </summary>
	eSystemIDData	mSystemDataType = eSystemIDData.Home;
	public eSystemIDData SysDataType { get { return mSystemDataType;}}
	void Awake()
	{
		Return_Btn          = GetGO("Return_Btn");
		SysTitle_Text    = GetGO("SysTitle_Text");
		InfoBtn				= GetGO("Info_Btn");
		SetInfoBtnStatus(false);
	}

	public void SetReturnBtnTitleName(string iTitleName)
	{
		SysTitle_Text.SetText( iTitleName);
	}

	public void SetReturnBtnTitleName( eSystemIDData iType)
	{
		mSystemDataType = iType;
		SysTitle_Text.SetText(Singleton<SystemOpenModule>.Ins.GetSystemIDName(iType));
	}

	public void AddReturnBtnCloseEvent(Action iCallBack)
	{
		// Uses the null-data setting constant, as a string, for the input ID.
		AddReturnBtnCloseEvent(iCallBack, RPS_Const.NullDataOnSetting.ToString());
	}

	public void AddReturnBtnCloseEvent(Action iCallBack, string iInputID)
	{
		SetClickComponent(Return_Btn, iCallBack, iInputID);
	}

	public void AddInfoBtnEvent(Action iCallBack, string iInputID = "-1")
	{
		SetInfoBtnStatus(true);
		SetClickComponent(InfoBtn, iCallBack, iInputID);
	}

	public void SetInfoBtnStatus(bool _s)
	{
		InfoBtn.SetActive( _s);
	}

}
