/*
 * Announcement window. Awake wires the back button to close the window. Start loads the page
 * prefab under the root and reports the end of initialisation only after the page is attached.
 * Both the back button and Esc play the back click sound before the view destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Global_Announcement : MainUIBase
{
	private GameObject m_root;
	private GameObject m_btn;

	public override void OnCreateUISend (params object[] iObject)
	{

	}

	public override void OnDirectlyCloseThisUI ()
	{
		OnEscKeyCalled ();
	}

	public override void OnEscKeyCalled ()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		DesrtoyUIView_MySelf ();
	}

	public override void OnUIMessage (params object[] iObject)
	{

	}

	public override void OnUpdateUI (Type iDestroyUIClassTyps, params object[] iObject)
	{

	}

	private void Awake()
	{
		m_root = GetGO ("root");
		m_btn = GetGO ("Btn_back");

		m_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = this.OnDirectlyCloseThisUI;
	}

	private void Start()
	{
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab ("Announcement_page_1",
			delegate(GameObject iGO) {
					Utility.AddChild(iGO, m_root, false);
					UIInitEnd ();
			}, false);
	}

}
