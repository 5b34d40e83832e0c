/*
 * Builds a role icon from separately loaded prefabs: the portrait, the quality frame, the job
 * badge and the rarity mark. It also offers toggles for overlays such as chip counts, level,
 * stars, progress bars and status markers. InitRoleMainIcon clears five readiness flags and starts
 * each load. Each load's completion sets its flag and calls CheckAllSubLoadReady_AndOutCallBack.
 * Once all five flags are true, a coroutine waits one frame, hides the overlays and passes the
 * role and this icon to the caller's callback. Parts that an init path does not load get their
 * flags set directly, so the gate can still open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RoleMainIcon : IconBase
{
    /// <summary>
    /// Parents that receive the loaded prefabs. Each load callback checks its root for null before
    /// attaching, and destroys the new object if the root is gone.
    /// </summary>
    private GameObject m_iconPictureRoot;
    private GameObject m_QuilityBoxRoot;
    private GameObject m_BadgeRoot;
    private GameObject m_RarityRoot;

    private RoleMain m_RoleMain;
    /// <summary>
    /// One flag per loaded part. All five must be true before the stored callback fires, and
    /// SetAllSubLoadStatusFalse clears them at every init.
    /// </summary>
    private bool m_iconUsageTypeReady;
    private bool m_iconReady;
    private bool m_QuilityReady;
    private bool m_BadgeReady;
    private bool m_RarityReady;

    /// <summary>
    /// Set by InitRoleMainIcon and invoked from delayOK with the role and this icon, once per
    /// completed init.
    /// </summary>
    private Action<RoleMain, RoleMainIcon> m_outCallBack;
    /// <summary>
    /// Full width in pixels of the progress bar, read in Awake from the prefab layout. Every bar
    /// setter sizes its bar as this width times a fraction, e.g. 200 px times 0.75 gives 150 px.
    /// </summary>
    private float m_progressBar_MaxPix = 1;
    /// <summary>
    /// Last requested asset ids. A load callback compares its own id against these, ignoring case,
    /// so a load that finishes after a newer request is destroyed rather than attached. For
    /// example, if "A" and then "B" are requested and "A" arrives last, it is discarded.
    /// </summary>
    private string m_last_IconAssetID = string.Empty;
    private string m_last_QualityAssetID = string.Empty;
    private string m_last_BadgeAssetID = string.Empty;


    /// <summary>
    /// Overlay controls hidden by SetAllControls_Close_init. Every value needs a case there, or the
    /// default branch logs an error for it.
    /// </summary>
    private enum eRoleMainControls
    {
        Quality,
        chip_CanBeShowUp,
        chip,
        Badge,
        RoleLv,
        StarAll,
        yellowBar,
        greenBar,
        blueBar,
        InTeam_status,
        CheckStatus,
        select_Status,
        die_Status
    }

    private void Awake()
    {
        m_iconPictureRoot = GetGO(transform, "icon_img_root");
        m_QuilityBoxRoot = GetGO(transform, "icon_Qualitybox_root");
        m_BadgeRoot = GetGO(transform, "Badge");
        m_RarityRoot = GetGO("root_Rarity");

        //Text Set
        ExtendFunction.SetText(GetGO("InTeam_status").transform.Find("open_text").gameObject, eGameText.UIPhrase.CharacterGrowth.already_in_team);

        // This runs before any bar is resized, so the bar's size in the prefab defines 100% for
        // all later progress values.
        m_progressBar_MaxPix = GetGO("progress_bar").GetComponent<RectTransform>().sizeDelta.x;
        // Every overlay starts hidden; later setters switch on only what a given screen needs.
        SetAllControls_Close_init();
    }

    private void SetAllControls_Close_init()
    {
        // Iterating the whole enum means a value added without a matching case is reported in the
        // log, not silently left visible.
        foreach (eRoleMainControls value in Enum.GetValues(typeof(eRoleMainControls)))
        {
            switch (value)
            {
                case eRoleMainControls.Quality:
                    GetGO("icon_Qualitybox_root").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.Badge:
                    GetGO("Badge").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.yellowBar:
                    GetGO("yellowBar").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.greenBar:
                    GetGO("greenBar").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.blueBar:
                    GetGO("BlueBar").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.CheckStatus:
                    GetGO("CheckStatus").gameObject.SetActive(false);
                    break;
                // A chip display is two objects, the image and the count, so both are hidden
                // together.
                case eRoleMainControls.chip:
                    GetGO("chip_img").gameObject.SetActive(false);
                    GetGO("chipNum").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.chip_CanBeShowUp:
                    GetGO("chip_CanBeShowUp").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.InTeam_status:
                    GetGO("InTeam_status").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.RoleLv:
                    GetGO("RoleLv").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.select_Status:
                    GetGO("select_Status").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.StarAll:
                    GetGO("StarAll").gameObject.SetActive(false);
                    break;
                case eRoleMainControls.die_Status:
                    GetGO("icon_die_img").gameObject.SetActive(false);
                    break;
                default:
                    {
                        Debug.LogError(value + "尚未定義關閉的實做方法");
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Marks the usage-type part ready and calls iCallback at once, synchronously. No prefab is
    /// loaded for this part, so it never delays the readiness gate.
    /// </summary>
    private void ChangeSkillUsageTypePicture(List<string> iLoadUsageIconNames, Action iCallback)
    {
        m_iconUsageTypeReady = true;
        iCallback();
    }

    /// <summary>
    /// Hides every overlay and then shows the quality frame root again, because the init pass hides
    /// it too. The frame therefore stays visible after any reset.
    /// </summary>
    public void SetAllControls_Close()
    {
        SetAllControls_Close_init();
        GetGO("icon_Qualitybox_root").gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs at the start of each init, so a reused icon waits for all of its parts again instead of
    /// firing on flags left over from an earlier role.
    /// </summary>
    private void SetAllSubLoadStatusFalse()
    {
        m_iconReady = false;
        m_QuilityReady = false;
        m_BadgeReady = false;
        m_iconUsageTypeReady = false;
        m_RarityReady = false;
    }

    private void CheckAllSubLoadReady_AndOutCallBack()
    {
        if (m_iconReady && m_QuilityReady && m_BadgeReady && m_iconUsageTypeReady && m_RarityReady)
        {
            // The callback is deferred through the delayOK coroutine rather than invoked inline
            // from a load callback.
            TeldatiaThread.Start(delayOK());
        }
    }

    IEnumerator delayOK()
    {
        // Waits one frame before handing the icon over.
        yield return null;
        // Unity's overloaded bool makes this false once the component has been destroyed, so an
        // icon destroyed during the wait never calls back.
        if (this && m_outCallBack != null)
        {
            SetAllControls_Close();
            m_outCallBack(m_RoleMain, this);
        }
    }

    /// <summary>
    /// Has three paths. A full role loads all parts. Picture-only (iIsOnlyPic) loads just the
    /// portrait and frame. A null role loads default portrait and frame assets. In the last two
    /// paths the unloaded parts are marked ready by hand.
    /// </summary>
    public void InitRoleMainIcon(RoleMain iRoleMain, Action<RoleMain, RoleMainIcon> iOutCallBack,bool iIsOnlyPic =false)
    {
        m_outCallBack = iOutCallBack;
        m_RoleMain = iRoleMain;
        SetAllSubLoadStatusFalse();
        // Hidden until ChangeRarity switches it back on, which only the full path does.
        m_RarityRoot.SetActive(false);
        if (iRoleMain != null)
        {
            //Test DebugText
            if (!iIsOnlyPic)
            {
                // The debug text holds the role id and the three icon asset ids, joined by commas.
                CheckAndSet_IconDebugText(iRoleMain.RoleMainID.ToString(),iRoleMain.InfoSetting.icon1_AssetId + "," + iRoleMain.InfoSetting.icon2_AssetId + "," + iRoleMain.InfoSetting.icon3_AssetId);

                ChangeIconPicture(RPSUtility.Logic.RoleMainData_ToIconAssetId(iRoleMain.RoleDataSetting), CheckAllSubLoadReady_AndOutCallBack);

                // Usage icon names are gathered from both the active and the awake skills before
                // being merged.
                List<string> tUsageIconNames = RPSUtility.Logic.GetSkillUsageIconName(iRoleMain.GetSkill(SkillEnum.eSkillType.active));
                tUsageIconNames.AddRange(RPSUtility.Logic.GetSkillUsageIconName(iRoleMain.GetSkill(SkillEnum.eSkillType.awake)));

                // Removes duplicates but keeps first-seen order, e.g. ["a","b","a"] becomes
                // ["a","b"].
                List<string> fixSkillUsageList = new List<string>();
                for (int i = 0; i < tUsageIconNames.Count; i++)
                {
                    if (!fixSkillUsageList.Contains(tUsageIconNames[i]))
                    {
                        fixSkillUsageList.Add(tUsageIconNames[i]);
                    }
                }

                ChangeSkillUsageTypePicture(fixSkillUsageList, CheckAllSubLoadReady_AndOutCallBack);

                // The role's integer quality is cast to the quality enum to pick the frame asset.
                string tQualityAssetID = RPSUtility.Logic.GetGeneralFrameAssetID((eQualityTypeData)iRoleMain.RoleDataSetting.quality);
                ChangeQualityBox(tQualityAssetID, CheckAllSubLoadReady_AndOutCallBack);

                ChangeBadge(Utility.GetJobBadgeAssetID(iRoleMain), CheckAllSubLoadReady_AndOutCallBack);
                ChangeRarity(m_RoleMain.QualificationSetting.ui_AssetId, CheckAllSubLoadReady_AndOutCallBack);


                //注意，擺在這只給Role的Icon使用
                ExtendFunction.GetorAddComponent<Global_MainUI_LongPress_Tip>(gameObject).SetData(iRoleMain.RoleMainID, iRoleMain.serialID, null, null);
            }
            else
            {
                #region 仙境資訊牌使用
                CheckAndSet_IconDebugText(iRoleMain.RoleMainID.ToString(), iRoleMain.InfoSetting.icon1_AssetId + "," + iRoleMain.InfoSetting.icon2_AssetId + "," + iRoleMain.InfoSetting.icon3_AssetId);

                ChangeIconPicture(RPSUtility.Logic.RoleMainData_ToIconAssetId(iRoleMain.RoleDataSetting), CheckAllSubLoadReady_AndOutCallBack);
                string tQualityAssetID = RPSUtility.Logic.GetGeneralFrameAssetID((eQualityTypeData)iRoleMain.RoleDataSetting.quality);
                ChangeQualityBox(tQualityAssetID, CheckAllSubLoadReady_AndOutCallBack);


                // These three parts are not loaded in this path, so they are marked ready here.
                // The gate then waits only on the portrait and the frame.
                m_BadgeReady = true;
                m_iconUsageTypeReady = true;
                m_RarityReady = true;
                #endregion
            }
        }
        else
        {
            //Test DebugText
            CheckAndSet_IconDebugText("null", "null");

            // With no role, fixed default assets are used for the portrait and frame.
            ChangeIconPicture("default_pic", CheckAllSubLoadReady_AndOutCallBack);

            ChangeQualityBox("Qualitybox_default", CheckAllSubLoadReady_AndOutCallBack);

            m_BadgeReady = true;
            m_iconUsageTypeReady = true;
            m_RarityReady = true;
            // The attack-type area is hidden only on the null-role path.
            GetGO("AttackType_root").SetActive(false);
        }
    }

    /// <summary>
    /// An id of "-1" means no asset. The method logs it, then marks the portrait ready and calls
    /// the callback without loading, so init does not stall. The flag is set only when a callback
    /// is given.
    /// </summary>
    private void ChangeIconPicture(string iIconAssetID, Action iCallback)
    {
        if (iIconAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在" + iIconAssetID);
            if (iCallback != null)
            {
                m_iconReady = true;
                iCallback();
            }
            return;
        }

        // Recorded before the request so that the completion callback can tell whether it is still
        // the latest one.
        m_last_IconAssetID = iIconAssetID;
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iIconAssetID,
            iIconAssetID, (iNewIconPicture, iCustomStr) =>
            {

                // A superseded or orphaned load is destroyed without setting the flag or calling
                // back. Only the newest request can open the gate.
                if (m_iconPictureRoot != null && iCustomStr.ToLower() == m_last_IconAssetID.ToLower())
                {
                    Utility.AddChild_OnlyMe(iNewIconPicture, m_iconPictureRoot);
                    if (iCallback != null)
                    {
                        m_iconReady = true;
                        iCallback();
                    }
                }
                else
                {
                    Destroy(iNewIconPicture);
                }

            }, false);
    }

    private void ChangeQualityBox(string iQualityAssetID, Action iCallback)
    {
        // Unlike the portrait, a "-1" id is only logged; the request still goes to the loader with
        // that id.
        if (iQualityAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }
        m_last_QualityAssetID = iQualityAssetID;

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iQualityAssetID,
            iQualityAssetID, (iQualityBoxGo, iCustomStr) =>
            {
                if (m_QuilityBoxRoot != null && iCustomStr.ToLower() == m_last_QualityAssetID.ToLower())
                {
                    // The frame gets the highlight material before it is attached under the root.
                    SetHighligtMaterial(iQualityBoxGo);
                    Utility.AddChild_OnlyMe(iQualityBoxGo, m_QuilityBoxRoot);
                    if (iCallback != null)
                    {
                        m_QuilityReady = true;
                        iCallback();
                    }
                }
                else
                {
                    Destroy(iQualityBoxGo);
                }

            }, false);
    }

    private void ChangeBadge(string iBadgeAssetID, Action iCallback)
    {
        if (iBadgeAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }
        m_last_BadgeAssetID = iBadgeAssetID;

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iBadgeAssetID,
            iBadgeAssetID, (iNewBadgeGo, iCustomStr) =>
            {

                // Same stale-request check as the portrait, against the last badge id.
                if (m_BadgeRoot != null && iCustomStr.ToLower() == m_last_BadgeAssetID.ToLower())
                {
                    Utility.AddChild_OnlyMe(iNewBadgeGo, m_BadgeRoot);
                    if (iCallback != null)
                    {
                        m_BadgeReady = true;
                        iCallback();
                    }
                }
                else
                {
                    Destroy(iNewBadgeGo);
                }

            }, false);
    }

    private void ChangeRarity(string iQualificationAssetID, Action iCallback)
    {
        if (iQualificationAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }

        // Shown before the load starts. This load has no last-id check, so any completed rarity
        // load attaches as long as the root still exists.
        m_RarityRoot.SetActive(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iQualificationAssetID, (iNewRarityGo) =>
        {
            if (m_RarityRoot != null)
            {
                Utility.AddChild_OnlyMe(iNewRarityGo, m_RarityRoot);
                if (iCallback != null)
                {
                    m_RarityReady = true;
                    iCallback();
                }
            }
            else
            {
                Destroy(iNewRarityGo);
            }
        }, false);
    }

    /// <summary> 碎片圖產生 </summary>
    public void SetIconType_Chip(int iSonNum, int iMomthorNum)
    {
        // Compares the owned count with the required count. For example, 30 of 50 shows Dark,
        // hides chip_CanBeShowUp and puts "30" in the not-enough text. 50 of 50 counts as enough.
        // The denominator is always written as "/50".
        SetAllControls_Close();
        GetGO("chip_img").gameObject.SetActive(true);
        GetGO("chipNum").gameObject.SetActive(true);
        GameObject tEnough = GetGO("chip_Text_Enough");
        GameObject tNotEnough = GetGO("chip_Text_NotEnough");
        tEnough.SetActive(false);
        tNotEnough.SetActive(false);
        GameObject tShowObj = null;
        if (iSonNum >= iMomthorNum)
        {
            tShowObj = tEnough;
            GetGO("chip_CanBeShowUp").SetActive(true);
            GetGO("Dark").SetActive(false);
        }
        else
        {
            tShowObj = tNotEnough;
            GetGO("Dark").SetActive(true);
            GetGO("chip_CanBeShowUp").SetActive(false);
        }
        tShowObj.SetActive(true);
        tShowObj.GetComponent<Text>().text = iSonNum.ToString();

        GetGO("chip_Text_MonthorNum").GetComponent<Text>().text = "/" + iMomthorNum.ToString();
    }

    /// <summary> 角色說明牌 </summary>
    public void SetIconType_Role(bool iIsOnlyPic=false)
    {
        // Dark and all overlays are reset first. A picture-only icon or a missing role keeps only
        // the portrait and frame. Otherwise the badge, level and stars are shown from the role's
        // data.
        GetGO("Dark").SetActive(false);
        SetAllControls_Close();
        if (iIsOnlyPic||m_RoleMain==null)
        {
            m_RarityRoot.SetActive(false);
        }
        else if (m_RoleMain != null)
        {
            GetGO("Badge").SetActive(true);

            SetRoleLv(m_RoleMain.Level);
            SetStars(m_RoleMain.StarLv);
        }
        else
        {
            Debug.LogError("執行路徑錯誤");
        }
    }

    public void SetStars(int iStarNum)
    {
        // Zero or negative star counts hide the whole star row.
        if (iStarNum <= 0)
        {
            GetGO("StarAll").SetActive(false);
        }
        else
        {
            GetGO("StarAll").SetActive(true);
            GetGO("StarAll").AddComponent<StarAll>().SetStars(iStarNum);
        }
    }

    public void SetRoleLv(int iRoleLv)
    {
        // Zero or negative levels hide the level display.
        if (iRoleLv <= 0)
        {
            GetGO("RoleLv").SetActive(false);
        }
        else
        {
            GetGO("RoleLv").SetActive(true);
            GetGO("TitleLv_Text").GetComponent<Text>().text = "Lv";
            GetGO("Lv_Text").GetComponent<Text>().text = iRoleLv.ToString();
        }
    }

    /// <summary>
    /// Uses iPercent as given, with no clamping, and hides the numeric text. For example, with a
    /// 200 px full width, 0.25 gives a 50 px bar.
    /// </summary>
    public void SetRoleProgressBar_Yellow(float iPercent)
    {
        GetGO("yellowBar").SetActive(true);
        GetGO("greenBar").SetActive(false);
        GetGO("BlueBar").SetActive(false);
        GetGO("progress_bar_Text").SetActive(false);

        float tNowPixel = m_progressBar_MaxPix * iPercent;
        Vector2 tTemp = GetGO("progress_bar").GetComponent<RectTransform>().sizeDelta;
        Vector2 tNewSizeDelta = new Vector2(tNowPixel, tTemp.y);
        GetGO("progress_bar").GetComponent<RectTransform>().sizeDelta = tNewSizeDelta;
    }

    public void SetRoleProgressBar_Yellow(int iSonNum, int iMomthorNum)
    {
        // Reaching or passing the target switches to the blue bar, e.g. 10 of 10 or 12 of 10.
        if (iSonNum >= iMomthorNum)
        {
            SetRoleProgressBar_Blue(iSonNum, iMomthorNum);
            return;
        }

        GetGO("yellowBar").SetActive(true);
        GetGO("greenBar").SetActive(false);
        GetGO("BlueBar").SetActive(false);
        GetGO("progress_bar_Text").SetActive(true);

        // A target of zero or less cannot be shown as a number. The max phrase, wrapped in the
        // colour format, takes the denominator's place in the fraction text.
        if (iMomthorNum <= 0)
        {
            string tMaxText = GetGameText(eGameText.UIPhrase.Global.max_text);
            string tLightString = String.Format(GetGameText(eGameText.UIPhrase.TextColor.EasyArea), tMaxText);
            GetGO("progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, tLightString);
        }
        else
        {
            GetGO("progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, iMomthorNum);
        }

        // Division is skipped only for a zero target; other results are clamped to 0..1. For
        // example, 3 of 4 gives 0.75, which is 150 px on a 200 px bar.
        float percent = 0;
        if (iMomthorNum == 0)
        {
            percent = 0;
        }
        else
        {
            percent = (float)iSonNum / iMomthorNum;
            if (percent > 1)
            {
                percent = 1;
            }
            else if (percent < 0)
            {
                percent = 0;
            }
        }
        float tNowPixel = m_progressBar_MaxPix * percent;
        Vector2 tTemp = GetGO("progress_bar").GetComponent<RectTransform>().sizeDelta;
        Vector2 tNewSizeDelta = new Vector2(tNowPixel, tTemp.y);
        GetGO("progress_bar").GetComponent<RectTransform>().sizeDelta = tNewSizeDelta;
    }

    /// <summary> 藍色滿等圖案 </summary>
    public void SetRoleProgressBar_Blue(int iSonNum, int iMomthorNum)
    {
        // Same text and fraction rules as the yellow bar. It sizes blue_progress_bar, but still
        // uses the width measured from progress_bar in Awake.
        GetGO("yellowBar").SetActive(false);
        GetGO("greenBar").SetActive(false);
        GetGO("BlueBar").SetActive(true);
        GetGO("blue_progress_bar_Text").SetActive(true);
        if (iMomthorNum <= 0)
        {
            string tMaxText = GetGameText(eGameText.UIPhrase.Global.max_text);
            string tLightString = String.Format(GetGameText(eGameText.UIPhrase.TextColor.EasyArea), tMaxText);
            GetGO("blue_progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, tLightString);
        }
        else
        {
            GetGO("blue_progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, iMomthorNum);
        }

        float percent = 0;
        if (iMomthorNum == 0)
        {
            percent = 0;
        }
        else
        {
            percent = (float)iSonNum / iMomthorNum;
            if (percent > 1)
            {
                percent = 1;
            }
            else if (percent < 0)
            {
                percent = 0;
            }
        }
        float tNowPixel = m_progressBar_MaxPix * percent;
        Vector2 tTemp = GetGO("blue_progress_bar").GetComponent<RectTransform>().sizeDelta;
        Vector2 tNewSizeDelta = new Vector2(tNowPixel, tTemp.y);
        GetGO("blue_progress_bar").GetComponent<RectTransform>().sizeDelta = tNewSizeDelta;
    }

    public void SetRoleProgressBar_Green(float iPercent)
    {
        // The float overload applies iPercent without clamping and hides the green text.
        GetGO("yellowBar").SetActive(false);
        GetGO("greenBar").SetActive(true);
        GetGO("BlueBar").SetActive(false);
        GetGO("green_progress_bar_Text").SetActive(false);

        float tNowPixel = m_progressBar_MaxPix * iPercent;
        Vector2 tTemp = GetGO("green_progress_bar").GetComponent<RectTransform>().sizeDelta;
        Vector2 tNewSizeDelta = new Vector2(tNowPixel, tTemp.y);
        GetGO("green_progress_bar").GetComponent<RectTransform>().sizeDelta = tNewSizeDelta;
    }

    public void SetRoleProgressBar_Green(int iSonNum, int iMomthorNum)
    {
        // Unlike the yellow overload, there is no handoff to blue when the count reaches the
        // target; the green bar is simply clamped at full.
        GetGO("yellowBar").SetActive(false);
        GetGO("greenBar").SetActive(true);
        GetGO("BlueBar").SetActive(false);
        GetGO("green_progress_bar_Text").SetActive(true);
        if (iMomthorNum <= 0)
        {
            string tMaxText = GetGameText(eGameText.UIPhrase.Global.max_text);
            string tLightString = String.Format(GetGameText(eGameText.UIPhrase.TextColor.EasyArea), tMaxText);
            GetGO("green_progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, tLightString);
        }
        else
        {
            GetGO("green_progress_bar_Text").GetComponent<Text>().text = String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction), iSonNum, iMomthorNum);
        }

        float percent = 0;
        if (iMomthorNum == 0)
        {
            percent = 0;
        }
        else
        {
            percent = (float)iSonNum / iMomthorNum;
            if (percent > 1)
            {
                percent = 1;
            }
            else if (percent < 0)
            {
                percent = 0;
            }
        }
        float tNowPixel = m_progressBar_MaxPix * percent;
        Vector2 tTemp = GetGO("green_progress_bar").GetComponent<RectTransform>().sizeDelta;
        Vector2 tNewSizeDelta = new Vector2(tNowPixel, tTemp.y);
        GetGO("green_progress_bar").GetComponent<RectTransform>().sizeDelta = tNewSizeDelta;
    }

    public void CloseAllProgressBar()
    {
        // Only the bar containers are hidden; each bar's width stays as last set.
        GetGO("yellowBar").SetActive(false);
        GetGO("greenBar").SetActive(false);
        GetGO("BlueBar").SetActive(false);
    }

    public void SetCheckStatus(bool iShow)
    {
        GetGO("CheckStatus").SetActive(iShow);
    }

    public bool IsCheckStatus()
    {
        // activeInHierarchy is false whenever a parent is inactive, even if this marker was
        // switched on.
        return GetGO("CheckStatus").activeInHierarchy;
    }

    public void SetSelectStatus(bool iShow)
    {
        GetGO("select_Status").SetActive(iShow);
    }

    public bool IsSelectStatus()
    {
        return GetGO("select_Status").activeInHierarchy;
    }

    public void SetInTeamStatus(bool iShow)
    {
        GetGO("InTeam_status").SetActive(iShow);
    }

    public bool IsInTeamStatus()
    {
        return GetGO("InTeam_status").activeInHierarchy;
    }

    public RoleMain GetRoleMainData()
    {
        return m_RoleMain;
    }

    //設定角色獲得狀態
    public void SetGetRoleState(bool iIsFlashStar = true)
    {
        // A role at star level 1 gets the New marker. Higher star levels flash their stars, unless
        // iIsFlashStar is false. This requires an initialised role.
        if (GetRoleMainData().StarLv == 1)
        {
            SetNewStatus(true);
        }
        else
        {
            if (iIsFlashStar)
            {
                // GetorAddComponent reuses the StarAll component already on the star row instead
                // of adding a second one.
                ExtendFunction.GetorAddComponent<StarAll>(GetGO("StarAll")).FlashStar(GetRoleMainData().StarLv);
            }
        }
    }

    public void SetDieStatus(bool iDie)
    {
        GetGO("icon_die_img").gameObject.SetActive(iDie);
    }

    public bool IsDieStatus()
    {
        return GetGO("icon_die_img").activeInHierarchy;
    }

    public void LongPressEnterLibary()
    {
        ExtendFunction.GetorAddComponent<Global_MainUI_LongPress_Tip>(gameObject).RoleIconLongPressEnterLibrary();
    }

    public void OffLongPressEnterLibrary()
    {
        ExtendFunction.GetorAddComponent<Global_MainUI_LongPress_Tip>(gameObject).SetEnterRoleLibrary(false);
    }

    public void SetNotOwnRoleStatus()
    {
        // The check overlay is shown but its tick is hidden.
        GetGO("CheckStatus").SetActive(true);
        GetGO(GetGO("CheckStatus").transform, "Tick").SetActive(false);
    }

    public void SetNewStatus(bool iIsNew)
    {
        GetGO("New").SetActive(iIsNew);
    }

    public void SetHighlightPartical()
    {
        string tParticalString = string.Empty;
        // Gold quality picks the gold particle template; every other quality picks purple.
        if (m_RoleMain.eQuality == eQualityTypeData.Gold)
        {
            tParticalString = "Particle_Gold";
        }
        else
        {
            tParticalString = "Particle_Purple";
        }

        if (!string.IsNullOrEmpty(tParticalString))
        {
            // Clones the hidden template child, activates the clone and attaches it under the
            // frame root. Each call adds one more clone.
            GameObject tParticalBoj = Instantiate(GetGO(tParticalString));
            tParticalBoj.SetActive(true);
            Utility.AddChild(tParticalBoj, m_QuilityBoxRoot, false);
        }
    }
}
