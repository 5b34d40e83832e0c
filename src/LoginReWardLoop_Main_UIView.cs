/*
 * Builds the recurring daily login reward window from the LoginReWardLoopData settings list and
 * the player's login day count. Start runs SetUIObject, which maps the login count onto a day in
 * the list's cycle and binds the prefab rows Item_1 to Item_N. It then runs SetUIAction, which
 * marks days already reached and asks SetIcon for each reward's icon, name and day number. Each
 * SetIcon call reports once; when all have reported, the window finishes initialising. If it was
 * opened without arguments, it then animates today's mark and shows the congratulation popup for
 * the package SetGetObjClassInfo matched.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

/// <summary>
/// 介面說明
/// </summary>
public class LoginReWardLoop_Main_UIview : MainUIBase
{
    #region UI物件
    /// <summary>
    /// 代表道具的
    /// </summary>
    private List<LoginReWardLoopData> m_LoginReWardLoopData = new List<LoginReWardLoopData>();
    /// <summary>
    /// Holds the argument count given to OnCreateUISend. Any value above zero shows every reached
    /// day at once and skips the delayed marks and the popup.
    /// </summary>
    private int isAccountInfoBtnIn = 0;
    // 物件實體化陣列
    private GameObject[][] m_rewardObj;
    /// <summary>
    /// Counts finished SetIcon reports and is never reset, so the completion branch runs once per
    /// window.
    /// </summary>
    private int m_loadIconNum; // 計算目前生ICON數量
    /// <summary>
    /// The 1-based current day within the reward cycle, after the wrap-around in SetUIObject.
    /// </summary>
    private int m_loginDays;   // 連續登錄天數 
    GetObjClass LoginDayGetObjClass; //登入天數給你的物品資料
    #endregion

    #region UI資料
    /// <summary>
    /// Indexes each row's element array and must keep the order of str_rewardContent. Here the last
    /// slot receives the day number.
    /// </summary>
    private enum eRewardContent
    {
        rewardIcon, // 用來生成獎勵icon
        select,     // 用來顯示點選你有獲得的物品barner
        complete_animation, // 用來表示領取動畫
        name,       // 用來顯示獎勵名稱
        number,     // 用來顯示領取天數
    }

    // === gameObject ===
    GameObject m_btn;
    #region 通用參數
    private string[] str_rewardContent = { "Item_root", "select", "complete_animation", "Name_Text", "Text" };
    #endregion
    #endregion UI資料

    #region 系統函式
    public override void OnCreateUISend(params object[] iObject)
    {
        if (0 < iObject.Length)
        {
            // Only the argument count is kept; the argument values are never read.
            isAccountInfoBtnIn = iObject.Length;
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }
    #endregion

    /// <summary>
    /// The close button is looked up in Awake, so it is ready before SetUIObject wires it in Start.
    /// </summary>
    void Awake()
    {
        m_btn = GetGO("Close_Btn");
    }


    void Start()
    {
        // SetUIObject must run first, because SetUIAction reads the settings list, m_loginDays and
        // m_rewardObj that it fills.
        SetUIObject();
        SetUIAction();
    }

    /// <summary>
    /// 設定UI內元件
    /// </summary>
    private void SetUIObject()
    {
        GetGO("Tip_Text").GetComponent<Text>().text = GetGameText(eGameText.GuideSentence.reward_tip);
        GetGO("Title_Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.LoginReward.day_title);
        // 奬勵相關設定
        m_LoginReWardLoopData = Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardLoopData>();
        m_loginDays = Singleton<PlayerModule>.Ins.loginDays;

        // Login counts beyond the list length wrap around the cycle, which requires a non-empty
        // list. With 7 entries, 9 days gives day 2, and 14 days gives 0, which becomes day 7.
        // Counts below 1 become day 1.
        if (m_loginDays > m_LoginReWardLoopData.Count)
        {
            m_loginDays = Singleton<PlayerModule>.Ins.loginDays % m_LoginReWardLoopData.Count;
            if (m_loginDays == 0)
            {
                m_loginDays = m_LoginReWardLoopData.Count;
            }
        }
        else 
        {
            if (m_loginDays < 1)
            {
                m_loginDays = 1;
            }
        }
        m_rewardObj = new GameObject[m_LoginReWardLoopData.Count][];
        for (int i = 0; i < m_rewardObj.Length; ++i)
        {
            // Rows are not cloned, so the prefab needs children named Item_1 to Item_N, one per
            // settings entry.
            m_rewardObj[i] = GetGOs(GetGO("Item_" + (i + 1)).transform, str_rewardContent);
        }
        m_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        m_btn.GetComponent<BtnClickEvent>().InputID = "1";
        // Clicking the black backdrop closes the window the same way as the close button.
        GetGO("black").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        GetGO("black").GetComponent<BtnClickEvent>().InputID = "1";
    }

    private void SetUIAction()
    {
        // 紀錄總共生幾個道具
        for (int i = 0; i < m_rewardObj.Length; ++i)
        {
            // 0=rewardIcon;  1=select; 2=complete_animation; 3=name; 4=number;
            // 進行初始化
            for (int k = 0; k < m_loginDays; ++k)
            {
                // With arguments, every day up to the current one is marked immediately; without
                // them, the current day is left for the delayed marks. For example, day 3 without
                // arguments marks days 1 and 2 now and day 3 after 0.1 s and 1 s.
                if (isAccountInfoBtnIn > 0 || k != m_loginDays - 1)
                {
                    m_rewardObj[k][(int)eRewardContent.select].SetActive(true);
                    m_rewardObj[k][(int)eRewardContent.complete_animation].SetActive(true);
                }
            }
            // 生成物件
            SetIcon(m_LoginReWardLoopData[i], i, m_rewardObj[i][(int)eRewardContent.rewardIcon], (iGetObjClass, iLoginDay) =>
            {
                SetGetObjClassInfo(iGetObjClass, iLoginDay);
                m_loadIconNum++;
                // This holds only after every SetIcon call has reported, whether its icon loaded
                // or not.
                if (m_loadIconNum >= m_LoginReWardLoopData.Count)
                {
                    UIInitEnd();
                    if (isAccountInfoBtnIn <= 0) 
                    {
                        StartCoroutine(showObj(0.1f, () =>
                        {
                            if (m_loginDays - 1 >= 0 && m_loginDays - 1 < m_rewardObj.Length && m_rewardObj[m_loginDays - 1][(int)eRewardContent.select] != null)
                            {
                                m_rewardObj[m_loginDays - 1][(int)eRewardContent.select].SetActive(true); // 顯示已領取動畫
                            }
                        }));
                        StartCoroutine(showObj(1f, () =>
                        {
                            if (m_loginDays - 1 >= 0 && m_loginDays - 1 < m_rewardObj.Length && m_rewardObj[m_loginDays - 1][(int)eRewardContent.complete_animation] != null)
                            {
                                m_rewardObj[m_loginDays - 1][(int)eRewardContent.complete_animation].SetActive(true); // 顯示已領取動畫
                            }
                        }));
                        // 領取後提示方框
                        if (LoginDayGetObjClass!=null)
                        {
                            OnShowView(LoginDayGetObjClass);
                        }
                    }
                }
            });
        }
    }

    private void OnShowView(GetObjClass iGetObjClass)
    {
        // The popup appears 2 s later, after the select and completion marks.
        StartCoroutine(showObj(2, () =>
        {
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObjClass, GetGameText(eGameText.DialogSentence.message_loginreward), false, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty, false);
        }));
    }

    private IEnumerator showObj(float iTime, System.Action callBack)
    {
        yield return new WaitForSeconds(iTime);
        callBack();
        yield break;
    }

    /// <summary>
    /// Keeps iGetObjClass as today's package when an entry's id equals the current day's reward and
    /// iLoginDay, the reporting entry's dayID, equals m_loginDays. Only the first non-empty list is
    /// inspected, which suffices for the one-entry packages SetIcon builds.
    /// </summary>
    private void SetGetObjClassInfo(GetObjClass iGetObjClass, int iLoginDay)
    {
        if (iGetObjClass.itemList.Count != 0)
        {
            foreach (var item in iGetObjClass.itemList)
            {
                if (item.itemID == m_LoginReWardLoopData[m_loginDays - 1].reward && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.equipList.Count != 0)
        {
            foreach (var item in iGetObjClass.equipList)
            {
                if (item.equipID == m_LoginReWardLoopData[m_loginDays - 1].reward && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.gemList.Count != 0)
        {
            foreach (var item in iGetObjClass.gemList)
            {
                if (item.gemID == m_LoginReWardLoopData[m_loginDays - 1].reward && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.roleList.Count != 0)
        {
            foreach (var item in iGetObjClass.roleList)
            {
                if (item.roleID == m_LoginReWardLoopData[m_loginDays - 1].reward && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.costumeList.Count != 0)
        {
            foreach (var item in iGetObjClass.costumeList)
            {
                if (item.costumeID == m_LoginReWardLoopData[m_loginDays - 1].reward && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
    }

    /// <summary>
    /// Resolves one reward id by type, builds a one-entry package, attaches its icon under iIconUI
    /// and reports once through iLoadIconCount with the entry's dayID. When the method runs to its
    /// end, the row gets the reward name and a day label equal to num plus one, not the dayID.
    /// </summary>
    private void SetIcon(LoginReWardLoopData iLoginReWardLoopData, int num, GameObject iIconUI, Action<GetObjClass, int> iLoadIconCount)
    {
        int _id = iLoginReWardLoopData.reward;
        string name = String.Empty;
        GetObjClass m_GetObjClass = new GetObjClass();
        if (ExtendFunction.IsItem(_id))
        {
            Item _data = new Item(_id, iLoginReWardLoopData.amount);
            if (_data.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + _id);
                // The early return still reports, so the loaded count stays in step; the name and
                // day texts remain unset on this path.
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
                return;
            }
            name = _data.ItemDataSetting.name;

            // 通知可領道具
            ItemClass m_ItemClass = new ItemClass();
            m_ItemClass.itemSid = 0;
            m_ItemClass.itemID = _data.itemID;
            m_ItemClass.itemAmount = _data.amount;
            m_GetObjClass.itemList.Add(m_ItemClass);

            Singleton<GlobalIconModule>.Ins.GetItemIcon(_data, (iItem, iItemIcon) =>
            {
                iItemIcon.SetNum(_data.amount);
                Utility.AddChild(iItemIcon.gameObject, iIconUI, false);
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            });
        }
        else if (ExtendFunction.IsEquip(_id))
        {
            Equip _data = new Equip(_id, 1);
            if (_data.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + _id);
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
                return;
            }
            name = _data.EquipDataSetting.name;

            // 通知可領道具
            EquipClass m_EquipClass = new EquipClass();
            m_EquipClass.equipSid = _data.numberSerialID;
            m_EquipClass.equipID = _data.equipID;
            m_EquipClass.equipLV = _data.equipLV;
            m_EquipClass.roleSid = -1;
            m_GetObjClass.equipList.Add(m_EquipClass);

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(_data, (iEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, iIconUI, false);
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            });
        }
        else if (ExtendFunction.IsGem(_id))
        {
            Debug.LogWarning("目前無寶珠資料");
            iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            return;
        }
        else if (ExtendFunction.IsRoleMain(_id))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            return;
        }
        else if (ExtendFunction.IsCostumes(_id))
        {
            Costume _data = Singleton<CostumeModule>.Ins.GetCostume(_id);
            if (_data.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + _id);
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
                return;
            }
            name = _data.CostumesDataSetting.name;

            // 通知可領道具
            CostumeClass m_CostumeClass = new CostumeClass();
            m_CostumeClass.costumeSid = _data.costumeSID;
            m_CostumeClass.costumeID = _data.costumeID;
            m_CostumeClass.roleSid = -1;
            m_GetObjClass.costumeList.Add(m_CostumeClass);

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_data, (iCostume, iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI, false);
                iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            });
        }
        else
        {
            // Unknown ids report an empty package, then fall through to set an empty name and the
            // day label.
            iLoadIconCount(m_GetObjClass, iLoginReWardLoopData.dayID);
            Debug.LogWarning("沒有對應此ID的資料 : " + _id);
        }
        /// 设定名称
        m_rewardObj[num][(int)eRewardContent.name].GetComponent<Text>().text = name;
        /// 设定天数
        m_rewardObj[num][(int)eRewardContent.number].GetComponent<Text>().text = (num + 1).ToString();
    }
}
