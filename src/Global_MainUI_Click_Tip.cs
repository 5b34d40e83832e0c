/*
 * Shows a tip popup for an equipment item: name, level, description, up to six property lines, the
 * item icon and one icon per role that EquipModule.GetRoles_CanFateBy returns for the item. Awake
 * resolves the fixed slots and hides every property line. SetData fills them, builds the icons
 * through GlobalIconModule callbacks and wires the background click to close. Closing by Esc or by
 * the click plane plays a sound and runs the dismiss step before destroying. The
 * container_onclick_close message destroys the popup at once, without either.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 參照：
/// 18-A.1.0  BUFF提示框
/// </summary>

public class Global_MainUI_Click_Tip : MainUIBase
{
    /// <summary>
    /// The values index m_obj and must follow the name order of sClick_Tip.
    /// </summary>
    private enum eTipObj
    {
        IconRoot,
        Name,
        Amount,
        Description,
        ClickPlane,
    }

    GameObject[] m_obj;

    private string[] sClick_Tip = new string[]{
        "Icon_Root",
        "Item_name",
        "Item_num",
        "Item_content_2",
        "Click_img"
    };

    GameObject[] m_ability;

    private string[] sTip_Abilities = new string[]
    {
        "Item_content_1_1",
        "Item_content_1_2",
        "Item_content_1_3",
        "Item_content_1_4",
        "Item_content_1_5",
        "Item_content_1_6"
    };

    public override void OnCreateUISend(params object[] iObject)
    {
        
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		OnUIDismiss(()=>DesrtoyUIView_MySelf());
	}

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // The first argument must be an eGlobalTip. Other values fall through the switch and do
        // nothing.
        eGlobalTip eaction = (eGlobalTip)iObject[0];

        switch (eaction)
        {
            case eGlobalTip.container_onclick_close: //點擊容器
                DesrtoyUIView_MySelf();
                return;
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
       
    }

    private GameObject m_roleIconSampe;
    private GameObject m_roleIconMain;
    void Awake()
    {
        m_obj = GetGOs(transform, sClick_Tip);
        m_ability = GetGOs(transform, sTip_Abilities);
        // Every property line starts hidden. SetData shows only as many as there are properties.
        for (int i = 0; i < m_ability.Length; i++)
        {
            m_ability[i].SetActive(false);
        }

        m_roleIconSampe = GetGO("IconSample");
        m_roleIconMain = GetGO("content");
    }

    void Start()
    {
        UIInitEnd();
    }
    public void SetData(string iname, int iLv, List<PropertyType> ipropeities, string iTipText, GameObject iIcon)
    {
        m_obj[(int)eTipObj.Name].GetComponent<Text>().text = iname;
        // Formats the level into the lv_text game text, for example level 3 into that phrase.
        m_obj[(int)eTipObj.Amount].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iLv);
        m_obj[(int)eTipObj.Description].GetComponent<Text>().text = iTipText;

        // Property i fills ability slot i. There are six slots, so the list is expected to hold at
        // most six entries.
        for (int i = 0; i < ipropeities.Count; i++)
        {
            m_ability[i].GetComponent<Text>().text = string.Format("{0}　　+{1}", ipropeities[i].Name, ipropeities[i].Value);
            m_ability[i].SetActive(true);
        }

        // iIcon must carry an EquipIcon. Its equip data drives both the item icon and the role
        // list below.
        EquipIcon eq = iIcon.GetComponent<EquipIcon>();
        Equip data = eq.GetEquipData();

        // The icon is attached to IconRoot when GlobalIconModule invokes the callback, not
        // necessarily before SetData returns.
        Singleton<GlobalIconModule>.Ins.GetEquipIcon(data, (equs, ee) =>
        {
            Utility.AddChild(ee.gameObject, m_obj[(int)eTipObj.IconRoot], false);
        });

        var DataList = Singleton<EquipModule>.Ins.GetRoles_CanFateBy(data);
        for (int i = 0; i < DataList.Count; i++)
        {
            GameObject listui = null;
            // Each role gets its own active clone of IconSample under "content". Its role icon is
            // later placed under the clone's IconRoot child.
            listui = Instantiate(m_roleIconSampe);
            Utility.AddChild(listui, m_roleIconMain, false);
            listui.SetActive(true);

            RoleMain _role = new RoleMain(DataList[i].RoleMainID);
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_role, (iRoleMain, iRoleMainIcon) =>
            {
                iRoleMainIcon.SetIconType_Role(true);

                //英雄未獲取，頭像是黑白的。
                if (!Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(_role.RoleInfoID))
                {
                    iRoleMainIcon.SetNotOwnRoleStatus();
                }
                Utility.AddChild(iRoleMainIcon.gameObject, listui.transform.Find("IconRoot").gameObject, false);
            }, false, true);
        }

        // Reuses an existing BtnClickEvent, so a repeated SetData call replaces the handler
        // instead of adding a second component.
        if (m_obj[(int)eTipObj.ClickPlane].GetComponent<BtnClickEvent>() == null)
        {
            m_obj[(int)eTipObj.ClickPlane].AddComponent<BtnClickEvent>().OnBtnClickCall = OnPlaneClick;
        }
        else
        {
            m_obj[(int)eTipObj.ClickPlane].GetComponent<BtnClickEvent>().OnBtnClickCall = OnPlaneClick;
        }
    }

    private void OnPlaneClick()
    {
        OnEscKeyCalled();
    }

}
