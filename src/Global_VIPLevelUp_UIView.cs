/*
 * Shows a VIP level-up screen for the player's current VIP level, listing that level's description
 * one line per row. Start builds everything in SetUIObject and then calls UIInitEnd. m_objectStr
 * holds the child names in the same order as eUI, so m_obj can be indexed by the enum. Pressing
 * the full-screen button or ESC plays the back sound and closes the view.
 */
using UnityEngine;
using System;

/// <summary>
/// Global_VIP提升(通用)
/// </summary>

public class Global_VIPLevelUp_UIView : MainUIBase
{
    /// <summary>
    /// Each value is the index of the matching name in m_objectStr, so both lists must change
    /// together.
    /// </summary>
    private enum eUI : int
    {
        anyPressBtn = 0,
        anyPressText,
        levelUp,
        vipLv,
        vipName,

        infoSample,
        infoMain,

        
    }

    private GameObject[] m_obj; 

    private string[] m_objectStr = new string[] { 
		"LeaveBlackBG",
		"Text_Tips_AnyKey",
		"UpText",
		"NumberText",
		"Title_Text",

        "ListCopyInfo",
        "content"

    };

	public override void OnCreateUISend(params object[] iObject)
	{
	}


	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		DesrtoyUIView_MySelf();
	}

	public override void OnDirectlyCloseThisUI()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		Destroy(this.gameObject);
	}

	public override void OnUIMessage(params object[] iObject)
	{
		
	}

	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
	{
	}

    // Use this for initialization
    void Start()
    {
        SetUIObject();

        UIInitEnd();
    }
    private void SetUIObject() //設定生出來的第二UI
    {
        int vipLevel = Singleton<PlayerModule>.Ins.vip;

        // The settings collection is indexed directly by the player's VIP level.
        VipData setting = Singleton<SettingsModule>.Ins.GetSettingsData<VipData>()[vipLevel];

		m_obj = GetGOs(m_objectStr);

        // 用敘述按照enter分成幾份
		string[] chList = Utility.GetTextByNewLineSymbol(setting.depiction).Split('\n');
        for (int i = 0; i < chList.Length; i++) //照i裡的數量copy多少份
        {
            // Each row is a copy of the infoSample template, parented under infoMain and then
            // activated.
            GameObject sampleRow = UnityEngine.Object.Instantiate(m_obj[(int)eUI.infoSample]);
			
			Utility.AddChild(sampleRow, m_obj[(int)eUI.infoMain], false);//設定為父物件
            sampleRow.SetActive(true); //設定active為True
            ExtendFunction.SetText(sampleRow.transform.Find("point_Text").gameObject, chList[i]);  //設定文字
        }
		
		//自訂點任意文字返回確認
		m_obj[(int)eUI.anyPressBtn].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, (bool iBool, int iValue) =>
		{
			OnEscKeyCalled();
		}, "-1");
		m_obj[(int)eUI.anyPressBtn].GetComponent<BtnClickEvent>().InputID = "1";
		
		//設定文字
		m_obj[(int)eUI.anyPressText].SetText(eGameText.UIPhrase.VipHonor.press);
		m_obj[(int)eUI.levelUp].SetText(eGameText.UIPhrase.VipHonor.levelup);
		m_obj[(int)eUI.vipLv].SetText(vipLevel.ToString());

		m_obj[(int)eUI.vipName].SetText(string.Format(GetGameText(eGameText.UIPhrase.VipHonor.vipName), setting.vipName));
	}
}
