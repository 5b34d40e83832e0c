/*
 * Closing this screen resets the global settings with OnDestroy before removing it, by destroying
 * the object directly or through DesrtoyUIView_MySelf on Esc; OnUpdateUI reapplies them with
 * OnUpdate, and the create and message hooks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

public partial class RoleLibrary_Main : MainUIBase
{
	public override void OnCreateUISend(params object[] iObject)
	{
	}

	private void OnCloseSetting()
	{
		Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy);
	}

	public override void OnDirectlyCloseThisUI()
	{
		OnCloseSetting();

		UnityEngine.Object.Destroy(gameObject);
	}

	public override void OnEscKeyCalled()
	{
		OnCloseSetting();
		DesrtoyUIView_MySelf();
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
	{
		Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
	}
}
