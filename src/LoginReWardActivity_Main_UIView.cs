/*
 * Builds and animates a login reward activity window from the ActivityLoginRewardsData passed in
 * through OnCreateUISend. Start calls SetUIObject, which fills the title, description, end time
 * and tip, clones one template row per reward, and requests the background prefab. SetUIAction
 * runs only once that prefab is attached. SetUIAction marks the days already reached, then asks
 * SetIcon to build each reward's icon, and each SetIcon call reports back once through a callback
 * that also lets SetGetObjClassInfo remember today's reward. When the last report arrives the
 * window finishes initialising and, when getStatus is 1, plays today's marks on timers and opens a
 * congratulation popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using com.teldatia.game.protobuf;
using System.Linq;

/// <summary>
/// 介面說明
/// </summary>
public class LoginReWardActivity_Main_UIView : MainUIBase
{
    #region UI資料
    /// <summary>
    /// Indexes into each row's element array. The values must stay in the same order as the names
    /// in str_rewardContent, because each row is fetched with GetGOs over that list and read back
    /// by these values.
    /// </summary>
    private enum eRewardContent
    {
        rewardIcon, // 用來生成獎勵icon
        select,     // 用來顯示點選你有獲得的物品barner
        complete_animation, // 用來表示領取動畫
        name,       // 用來顯示獎勵名稱
        day,        // 用來顯示領取日期天數
    }

    // =================================================  通用

    // === gameObject ===
    GameObject m_btn;
    // =================================================
    #region 通用參數
    private string[] str_rewardContent = { "Item_root", "select", "complete_animation", "Name_Text", "Text" };
    GameObject m_timeText; //紀錄倒數限定時間

    /// <summary>
    /// One array per reward row, each holding the five elements named in str_rewardContent; the
    /// outer length equals the reward count.
    /// </summary>
    GameObject[][] m_rewardObj; //奬勵物件陣列
    GameObject m_listMain, m_listSample; //gameobject靜態物件 自訂
    ActivityLoginRewardsData m_ActivityLoginRewardsData;//獎勵物件
    /// <summary>
    /// Counts finished SetIcon reports and is never reset, so the completion branch in SetUIAction
    /// is reached once per window.
    /// </summary>
    int m_loadIconNum; // 計算目前生ICON數量
    /// <summary>
    /// The 1-based current day, derived from rewardIndex in SetUIObject and capped at the reward
    /// count.
    /// </summary>
    int m_loginDays;   // 連續登錄天數 
    /// <summary>
    /// The reward package whose entry matches the current day; SetGetObjClassInfo sets it and the
    /// congratulation popup shows it.
    /// </summary>
    GetObjClass LoginDayGetObjClass; //登入天數給你的物品資料
    #endregion
    // =================================================

    #endregion UI資料

    #region 系統函式
    public override void OnCreateUISend(params object[] iObject)
    {
        // The rewards data must be the first argument. SetUIObject dereferences it in Start, so
        // the window cannot build without it.
        if (0 < iObject.Length)
        {
            m_ActivityLoginRewardsData = (ActivityLoginRewardsData)iObject[0];
        }
        else
        {
            Debug.LogError("請傳ActivityLoginRewardsData的資料");
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
    }

    /// <summary>
    /// The close button and the background prefab both call this. It plays the back sound, then
    /// destroys the view only after the dismiss transition finishes.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", String.Empty);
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

    void Start()
    {
        SetUIObject();
    }

    /// <summary>
    /// 設定UI內元件
    /// </summary>
    private void SetUIObject()
    {
        // 關閉按鈕
        m_btn = GetGO("Close_Btn");
        // The close button takes the same path as the Escape key.
        m_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        m_btn.GetComponent<BtnClickEvent>().InputID = "1";

        // title
        ExtendFunction.SetText(GetGO("Title_Text"), m_ActivityLoginRewardsData.title);
        // 內文
        ExtendFunction.SetText(GetGO(GetGO("content").transform, "Content_Text"), m_ActivityLoginRewardsData.description);

        // 設定時間
        DateTime time = Utility.ServerLongToDateTime(m_ActivityLoginRewardsData.endDate);
        // endDate is converted with Utility.ServerLongToDateTime, and its year, month, day, hour
        // and minute fill placeholders {0} to {4} of the localised time text.
        string timeTxt = string.Format(GetGameText(eGameText.UIPhrase.LoginReward.content_time), time.Year, time.Month, time.Day, time.Hour, time.Minute);
        ExtendFunction.SetText(GetGO(GetGO("Time").transform, "Content_Text"), timeTxt);
        ExtendFunction.SetText(GetGO("Tip_Text"), GetGameText(eGameText.GuideSentence.reward_tip));

        // =============================================================== 獎勵相關設定
        m_listMain = GetGO("ItemGroup");
        m_listSample = GetGO(m_listMain.transform, "Item");
        // rewardIndex is 0-based, so adding one gives the day count, capped at the number of
        // rewards. For example, rewardIndex 2 gives day 3, and rewardIndex 9 with 7 rewards gives
        // day 7.
        m_loginDays = m_ActivityLoginRewardsData.rewardIndex + 1;
        if (m_loginDays > m_ActivityLoginRewardsData.rewards.Count)
        {
            m_loginDays = m_ActivityLoginRewardsData.rewards.Count;
        }
        m_rewardObj = new GameObject[m_ActivityLoginRewardsData.rewards.Count][];

        for (int i = 0; i < m_rewardObj.Length; ++i)
        {
            GameObject _obj = null;
            // Each reward row is a clone of the Item template under ItemGroup. The clone is
            // activated because Instantiate copies the template's active state.
            _obj = Instantiate(m_listSample);
            Utility.AddChild(_obj, m_listMain, false);
            _obj.SetActive(true);

            m_rewardObj[i] = GetGOs(_obj.transform, str_rewardContent);
            // Both marks start hidden so that SetUIAction alone decides which days show them.
            m_rewardObj[i][(int)eRewardContent.select].SetActive(false);
            m_rewardObj[i][(int)eRewardContent.complete_animation].SetActive(false);

            // The day label is formatted from the reward's itemSid, the same value SetIcon later
            // passes to SetGetObjClassInfo as the day number.
            string rewards_date = string.Format(GetGameText(eGameText.UIPhrase.LoginReward.content_day), m_ActivityLoginRewardsData.rewards[i].itemSid);
            ExtendFunction.SetText(m_rewardObj[i][(int)eRewardContent.day], rewards_date);
        }
        // 目前日期
        string BackGroundName = m_ActivityLoginRewardsData.background;
        // A background name of "-1" selects the default background prefab.
        if (BackGroundName == "-1")
        {
            BackGroundName = "Login_Reward_BG_01";
        }
        GameObject _bgRoot = GetGO("Bg_root");
        // The prefab arrives through a callback. If Bg_root is missing, the prefab is destroyed
        // and SetUIAction never runs, so no reward icons are requested.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(BackGroundName, (_obj) =>
        {
            if (_bgRoot != null)
            {
                Utility.AddChild_OnlyMe(_obj, _bgRoot);
                // Clicking the background also closes the window.
                _obj.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
                _obj.GetComponent<BtnClickEvent>().InputID = "1";

                SetUIAction();
                return;
            }
            GameObject.Destroy(_obj);
        }, false);
    }

    /// <summary>
    /// Marks reached days and starts icon loading for every reward; the icon callbacks, not this
    /// method, finish initialisation.
    /// </summary>
    private void SetUIAction()
    {
        // 紀錄總共生幾個道具
        for (int i = 0; i < m_rewardObj.Length; ++i)
        {
            // 0=rewardIcon;  1=select; 2=complete_animation; 3=name; 4=day;
            // 進行初始化
            for (int k = 0; k < m_loginDays; ++k)
            {
                // Days before the current one are always marked here. The current day is marked
                // now only when getStatus is not 1; otherwise the delayed marks below handle it.
                // For example, day 3 with getStatus 1 marks days 1 and 2 now, then day 3 after 0.1
                // s and 1 s.
                if (m_ActivityLoginRewardsData.getStatus != 1 || k != m_loginDays - 1)
                {
                    m_rewardObj[k][(int)eRewardContent.select].SetActive(true);
                    m_rewardObj[k][(int)eRewardContent.complete_animation].SetActive(true);
                }
            }
            // 生成物件
            SetIcon(m_ActivityLoginRewardsData.rewards[i], i, m_rewardObj[i][(int)eRewardContent.rewardIcon], (iGetObjClass, iLoginDay) =>
            {
                SetGetObjClassInfo(iGetObjClass, iLoginDay);
                // 如果getStatus==1表示有領取，則是開啟頁面後要顯示已領取狀態
                m_loadIconNum++;
                // Every SetIcon call reports exactly once, whether its icon loaded or not, so this
                // holds only after all rewards have reported.
                if (m_loadIconNum >= m_rewardObj.Length)
                {
                    UIInitEnd();
                    if (m_ActivityLoginRewardsData.getStatus == 1) // 已領取狀態
                    {
                        StartCoroutine(showObj(0.1f, () =>
                        {
                            // The bounds and null checks run inside the delayed callback, 0.1 s
                            // after the last report.
                            if (m_loginDays - 1 >= 0 && m_loginDays - 1 < m_rewardObj.Length && m_rewardObj[m_loginDays - 1][(int)eRewardContent.select] != null)
                            {
                                m_rewardObj[m_loginDays - 1][(int)eRewardContent.select].SetActive(true); // 顯示已領取動畫
                            }
                        }));
                        // The completion mark appears 1 s after the last report, following the
                        // select mark.
                        StartCoroutine(showObj(1f, () =>
                        {
                            if (m_loginDays - 1 >= 0 && m_loginDays - 1 < m_rewardObj.Length && m_rewardObj[m_loginDays - 1][(int)eRewardContent.complete_animation] != null)
                            {
                                m_rewardObj[m_loginDays - 1][(int)eRewardContent.complete_animation].SetActive(true); // 顯示已領取動畫
                            }
                        }));
                        // 領取後提示方框
                        OnShowView(LoginDayGetObjClass);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Waits iTime seconds of scaled game time, then runs the callback once.
    /// </summary>
    private IEnumerator showObj(float iTime, System.Action callBack)
    {
        yield return new WaitForSeconds(iTime);
        callBack();
        yield break;
    }


    /// <summary>
    /// Records iGetObjClass as today's package when an entry's id equals the current day's reward
    /// itemID and iLoginDay equals m_loginDays. Only the first non-empty list is checked, in item,
    /// equip, gem, role, costume order. SetIcon fills at most one list with one entry, so one list
    /// is enough.
    /// </summary>
    private void SetGetObjClassInfo(GetObjClass iGetObjClass, int iLoginDay)
    {
        if (iGetObjClass.itemList.Count != 0)
        {
            foreach (var item in iGetObjClass.itemList)
            {
                if (item.itemID == m_ActivityLoginRewardsData.rewards[m_loginDays - 1].itemID && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.equipList.Count != 0)
        {
            foreach (var item in iGetObjClass.equipList)
            {
                if (item.equipID == m_ActivityLoginRewardsData.rewards[m_loginDays - 1].itemID && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.gemList.Count != 0)
        {
            foreach (var item in iGetObjClass.gemList)
            {
                if (item.gemID == m_ActivityLoginRewardsData.rewards[m_loginDays - 1].itemID && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.roleList.Count != 0)
        {
            foreach (var item in iGetObjClass.roleList)
            {
                if (item.roleID == m_ActivityLoginRewardsData.rewards[m_loginDays - 1].itemID && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
        else if (iGetObjClass.costumeList.Count != 0)
        {
            foreach (var item in iGetObjClass.costumeList)
            {
                if (item.costumeID == m_ActivityLoginRewardsData.rewards[m_loginDays - 1].itemID && m_loginDays == iLoginDay)
                {
                    LoginDayGetObjClass = iGetObjClass;
                }
            }
        }
    }

    /// <summary>
    /// Resolves one reward id by type, builds a one-entry package for it, attaches its icon under
    /// iIconUI and sets the row's name text. iLoadIconCount is invoked once on every path with the
    /// package and the reward's itemSid; a missing definition sends an empty package.
    /// </summary>
    private void SetIcon(ItemClass iRewardData, int num, GameObject iIconUI, Action<GetObjClass, int> iLoadIconCount)
    {
        int _id = iRewardData.itemID;
        string name = String.Empty;
        GetObjClass m_GetObjClass = new GetObjClass();
        if (ExtendFunction.IsItem(_id))
        {
            Item _data = new Item(_id, iRewardData.itemAmount);
            if (_data.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + _id);
                // Reporting before returning keeps the loaded count in step; on this path the name
                // text is left unset.
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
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
                // The icon shows the item amount, and the report is sent only after the icon is
                // attached.
                iItemIcon.SetNum(_data.amount);
                Utility.AddChild(iItemIcon.gameObject, iIconUI, false);
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            });
        }
        else if (ExtendFunction.IsEquip(_id))
        {
            Equip _data = new Equip(_id, 1);
            if (_data.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + _id);
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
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
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            });
        }
        else if (ExtendFunction.IsGem(_id))
        {
            // Gem and whole-character ids report an empty package and get no icon or name.
            Debug.LogWarning("目前無寶珠資料");
            iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            return;
        }
        else if (ExtendFunction.IsRoleMain(_id))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            return;
        }
        else if (ExtendFunction.IsCostumes(_id))
        {
            Costume _data = Singleton<CostumeModule>.Ins.GetCostume(_id);
            if (_data.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + _id);
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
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
                iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            });
        }
        else
        {
            // Unknown ids are reported too, after which the method falls through and sets an empty
            // name.
            iLoadIconCount(m_GetObjClass, iRewardData.itemSid);
            Debug.LogWarning("沒有對應此ID的資料 : " + _id);
        }
        /// 设定名称
        ExtendFunction.SetText(m_rewardObj[num][(int)eRewardContent.name], name);
    }

    private void OnShowView(GetObjClass iGetObjClass)
    {
        // The congratulation popup opens 2 s after this call, after both delayed marks.
        StartCoroutine(showObj(2, () =>
        {
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObjClass, GetGameText(eGameText.DialogSentence.message_loginreward), false, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty, false);
        }));
    }
}
