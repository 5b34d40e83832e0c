/*
 * Costume shop screen with two pages, switched by one Animator. The role-list page shows a random
 * costume model, changed every eight seconds while no role is selected; the per-role page lists
 * that role's costumes through SkinList_UIView. OnCreateUISend takes an optional RoleMain that
 * decides which page Start opens, and publishes it to CostumeModule.SelectRole. m_selectRole
 * doubles as the page flag: Update cycles random models only while it is null. Models load through
 * RolePrefabCreatorModule and attach under the render-texture camera created in Awake, which
 * OnDestroy removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class SkinShop_UIView : MainUIBase
{
    private enum enumObjects
    {
        SkinShop_Main
       , Text_name
       , Text_skinname
       , Btn_Look
       , Text_Look
       , Home_root
       , Show_root
       , SkineShop_screen
       , Lock_Tip
       , TipText
       , HomeDragPlane
       , Text_Title
       , Text_Filter
       , Text_Sale
       , Text_New
       , BuyText
       , Text_Apply
       , Text_Lock
       , Text_Using
       , Text_hero_icon_Sale
       , Text_hero_icon_new
       , WardrobeText
       , Text_tip

    }

    /// <summary>
    /// Null on the role-list page and set on the skin page; it is also published to
    /// CostumeModule.SelectRole.
    /// </summary>
    RoleMain m_selectRole;

    Text m_CharName;

    Text m_SkinName;

    /// <summary>
    /// Per-role costume list, added onto Show_root in Awake.
    /// </summary>
    SkinList_UIView roleViewTop;

    List<GameObject> m_role3DModelList;
    /// <summary>
    /// Current model instance; the previous one is destroyed whenever a new load completes.
    /// </summary>
    [NonSerialized]
    public GameObject m_role3dModel;
    GameObject m_Role3DCamera;
    /// <summary>
    /// Set from the render-texture camera's child named root when CreateRTCamera calls back; loaded
    /// models are attached under it.
    /// </summary>
    [HideInInspector]
    public GameObject m_Role3DCameraRoot;
    ModelRotateComponent m_ModelScreen;

    Animator m_TypeChangeAnimator;

    GameObject m_GotoRoleButton;


    /// <summary>
    /// The PagePeel clips play for the first page shown in Start; the Exchange clips play for later
    /// switches.
    /// </summary>
    const string StartAllListClipName = "SkinShop_PagePeel-Home";
    const string AllListClipName = "Exchange1";
    const string StartSelectRoleClipName = "SkinShop_PagePeel-Show";
    const string SelectRoleClipName = "Exchange2";
    const float delayRandomModelTime = 8f;
    /// <summary>
    /// Time of the last random model change. MinValue forces a change on the next Update, and
    /// MaxValue suspends changes.
    /// </summary>
    DateTime updateModelTime;

    AllRoleList_UIView m_roleListTop;
    GameObject m_homeButton;
    GameObject m_returnButton;

    GameObject m_LockTop;
    Text m_LockMessage;

    GameObject m_skinRotate;

    /// <summary>
    /// When the first argument is present and not null it must be a RoleMain, or the cast throws;
    /// otherwise the role-list page opens.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        if (iObject.Length > 0 && iObject[0] != null)
        {
            m_selectRole = (RoleMain)iObject[0];
        }
        else
        {
            m_selectRole = null;
        }

        Singleton<CostumeModule>.Ins.SelectRole = m_selectRole;

        OnUpdateUI(typeof(SkinShop_UIView));
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Back returns to the role list only when the skin page was reached from it; opening directly
    /// with a role leaves the flag false, so back closes the screen.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);

        if (IsJumpToSkinView)
        {
            IsJumpToSkinView = false;
            SwitchSelectRolePage();
        }
        else
        {
            OnUIDismiss(() => DesrtoyUIView_MySelf());
        }
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Each button is created only once, so repeated OnUpdateUI calls do not add duplicates.
        if (m_homeButton == null)
        {
            m_homeButton = CreateHomeButton_AndAutoAddParent();
        }

        if (m_returnButton == null)
        {
            m_returnButton = CreateReturnButton_AndAutoAddParent();
            var returnScript = m_returnButton.AddComponent<ReturnBtnScript>();

            returnScript.SetReturnBtnTitleName(eSystemIDData.Costumes);
            // The return button uses the same back logic as the Escape key.
            returnScript.AddReturnBtnCloseEvent(OnEscKeyCalled);
        }

        // Hides the player info and shows the energy, diamond and costume-coin currencies.
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
            Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetPlayerInfoActiveFalse
        );

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
            Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
            , eCurrencyType.Energy
            , eCurrencyType.Diamond
            , eCurrencyType.Coin_Costume
        );
    }

    #region MonoBehafiver

    void Awake() //代換Start
    {
        var objList = GetGOs(Enum.GetNames(typeof(enumObjects)));

        m_CharName = objList[(int)enumObjects.Text_name].GetComponent<Text>();
        m_SkinName = objList[(int)enumObjects.Text_skinname].GetComponent<Text>();
        // Both list views are added at runtime; roleViewTop gets its back reference before any
        // UpdateSkins call.
        roleViewTop = objList[(int)enumObjects.Show_root].AddComponent<SkinList_UIView>();
        roleViewTop.m_skinShowView = this;
        m_roleListTop = objList[(int)enumObjects.Home_root].AddComponent<AllRoleList_UIView>();
        m_TypeChangeAnimator = objList[(int)enumObjects.SkinShop_Main].GetComponent<Animator>();
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Role", (iRTCameraGObj) =>
        {
            m_Role3DCamera = iRTCameraGObj;
            m_Role3DCameraRoot = GetGO(iRTCameraGObj.transform, "root");
        });


        m_GotoRoleButton = objList[(int)enumObjects.Btn_Look];
        var gotoRoleScript = m_GotoRoleButton.GetComponent<BtnClickEvent>();
        if (gotoRoleScript == null)
        {
            gotoRoleScript = m_GotoRoleButton.AddComponent<BtnClickEvent>();
        }
        // The Look button returns to the role-list page.
        gotoRoleScript.OnBtnClickCall += OnGoToSkinPageClick;

        m_LockTop = objList[(int)enumObjects.Lock_Tip];
        m_LockMessage = objList[(int)enumObjects.TipText].GetComponent<Text>();

        // The drag plane gets the rotation component; setRole3DModel looks it up again to bind
        // each new model.
        m_skinRotate = objList[(int)enumObjects.HomeDragPlane];
        var rotateScript = m_skinRotate.AddComponent<ModelRotateComponent>();

        // Fills the static labels with localized phrases.
        objList[(int)enumObjects.TipText].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.condition_for_costume));
        objList[(int)enumObjects.Text_Look].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.costume_all_list));
        objList[(int)enumObjects.Text_Title].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.costume_heros));
        objList[(int)enumObjects.Text_Filter].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.filter));
        objList[(int)enumObjects.Text_Sale].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.sale));
        objList[(int)enumObjects.Text_New].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.new_tip));
        objList[(int)enumObjects.BuyText].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.purchase));
        objList[(int)enumObjects.Text_Apply].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.equipment));
        objList[(int)enumObjects.Text_Lock].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.condition_not_finished));
        objList[(int)enumObjects.Text_Using].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.take_off));
        objList[(int)enumObjects.Text_hero_icon_Sale].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.sale));
        objList[(int)enumObjects.Text_hero_icon_new].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.new_tip));
        objList[(int)enumObjects.WardrobeText].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.wardrobe));
        objList[(int)enumObjects.Text_tip].SetText(GetGameText(eGameText.UIPhrase.CostumesUI.have_then_add_ability));
    }

    void Start()
    {
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
            Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseChat
        );
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
            Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse
        );

        // Picking a role sets m_selectRole before switching, so SwitchSelectSkinPage publishes and
        // shows that role; the flag makes back return to the list.
        m_roleListTop.SetItemClickEvent((RoleMain role) =>
        {
            m_selectRole = role;
            SwitchSelectSkinPage();
            IsJumpToSkinView = true;
        });
        m_roleListTop.UpdateList();

        // The role passed to OnCreateUISend decides the opening page.
        if (m_selectRole == null)
        {
            SwitchSelectRolePage(true);
        }
        else
        {
            SwitchSelectSkinPage(true);
        }

        UIInitEnd();
    }

    void OnDestroy()
    {
        Destroy(m_Role3DCamera);
        m_Role3DCamera = null;
    }

    void Update()
    {
        // Random cycling runs only on the role-list page.
        if (m_selectRole != null) return;
        // After SwitchSelectRolePage the interval from MinValue is huge, so a model appears at
        // once; after SwitchSelectSkinPage it is negative, so nothing changes.
        var delayTime = (DateTime.Now - updateModelTime).TotalSeconds;

        if (delayTime >= delayRandomModelTime)
        {
            UpdateRandomSkin();
        }
    }

    #endregion


    #region OnSelectFunction

    /// <summary>
    /// Three cases: a costume shows its asset and names; no costume but a role shows the role's
    /// base model with an empty skin name; neither removes the model and clears both names.
    /// </summary>
    void UpdateSelectSkin3DModel(Costume _costume)
    {
        if (_costume != null)
        {
            // The old model stays visible until the new load calls back.
            StartCoroutine(setRole3DModel(_costume.CostumesDataSetting.assetID));
            m_CharName.text = _costume.GetRoleMain().Name;
            m_SkinName.text = _costume.CostumesDataSetting.name;
        }
        else if (m_selectRole != null)
        {
            StartCoroutine(setRole3DModel(m_selectRole.RoleModelID));
            m_CharName.text = m_selectRole.Name;
            m_SkinName.text = string.Empty;
        }
        else //_costume is null & m_selectRole is null
        {
            if (m_role3dModel != null)
            {
                Destroy(m_role3dModel);
            }
            m_role3dModel = null;
            m_CharName.text = string.Empty;
            m_SkinName.text = string.Empty;
        }
    }

    void UpdateRandomSkin()
    {
        // A null or empty show list falls into the no-selection branch and clears the model; the
        // timer is reset either way, so another attempt follows eight seconds later.
        var skinList = Singleton<CostumeModule>.Ins.GetCostumeShowList();
        if (skinList != null && skinList.Count > 0)
        {
            // The integer Range excludes its maximum, so index runs from 0 to Count-1.
            var index = UnityEngine.Random.Range(0, skinList.Count);
            UpdateSelectSkin3DModel(skinList[index]);
            updateModelTime = DateTime.Now;
        }
        else
        {
            UpdateSelectSkin3DModel(null);
            updateModelTime = DateTime.Now;
        }
    }

    IEnumerator setRole3DModel(string _iRoleModel, int _starLv = 1)
    {
        string m_RoleModel = string.Format("{0}", _iRoleModel);

        // The callback swaps models: it destroys the previous one, parents the new one under the
        // camera root and binds it to the drag rotation.
        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(m_RoleModel, _starLv, (iRole3DModel) =>
        {
            if (m_role3dModel != null)
            {
                Destroy(m_role3dModel);
            }
            m_role3dModel = iRole3DModel;
            Utility.AddChild(iRole3DModel, m_Role3DCameraRoot, false);
            var modelRotate = m_skinRotate.GetComponent<ModelRotateComponent>();
            if (modelRotate == null)
            {
                modelRotate = m_skinRotate.AddComponent<ModelRotateComponent>();
            }
            modelRotate.SetRotateModel(m_role3dModel, 10);
        });

        // The coroutine yields once; the model itself arrives through the callback.
        yield return null;
    }

    #endregion


    #region Page Switch
    /// <summary>
    /// True only when the skin page was opened from the role list on this screen.
    /// </summary>
    bool IsJumpToSkinView { get; set; }

    void OnGoToSkinPageClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        SwitchSelectRolePage();
    }

    /// <summary>
    /// Clearing m_selectRole and setting the timer to MinValue makes Update show a random model on
    /// the next frame.
    /// </summary>
    void SwitchSelectRolePage(bool isStart = false)
    {
        m_GotoRoleButton.SetActive(false);
        m_selectRole = null;
        m_LockTop.SetActive(false);
        m_TypeChangeAnimator.Play(isStart ? StartAllListClipName : AllListClipName);
        IsJumpToSkinView = false;
        updateModelTime = DateTime.MinValue;
    }

    /// <summary>
    /// MaxValue stops random cycling while a role's costumes are shown.
    /// </summary>
    void SwitchSelectSkinPage(bool isStart = false)
    {
        updateModelTime = DateTime.MaxValue;
        Singleton<CostumeModule>.Ins.SelectRole = m_selectRole;
        m_GotoRoleButton.SetActive(true);
        m_TypeChangeAnimator.Play(isStart ? StartSelectRoleClipName : SelectRoleClipName);
        StartCoroutine(DelayShow3DModel());
    }


    IEnumerator DelayShow3DModel()
    {
        yield return null;
        // resetSelect is true, so the in-use or first costume gets selected, which leads back to
        // OnSelectSkin and loads its model.
        roleViewTop.UpdateSkins(m_selectRole, true);
        yield return new WaitForSeconds(0.5f);
    }

    #endregion


    #region OnAction

    /// <summary>
    /// Receives the costume chosen in the list, or null when the role has no costumes.
    /// </summary>
    public void OnSelectSkin(Costume selectSkin)
    {
        if (selectSkin != null)
        {
            UpdateSelectSkin3DModel(selectSkin);
            roleViewTop.UpdateSelectSkin(selectSkin);
            // Locked costumes show their unlock condition in the lock tip.
            if (selectSkin.costumeState == eCostumeState.lock_)
            {
                m_LockTop.SetActive(true);
                m_LockMessage.text = selectSkin.CostumesDataSetting.unlockConditon;
            }
            else
            {
                m_LockTop.SetActive(false);
            }
        }
        else
        {
            UpdateSelectSkin3DModel(null);
            roleViewTop.UpdateSelectSkin(null);
            m_LockTop.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the entries of the current role; the selection is kept when the role is unchanged.
    /// </summary>
    public void UpdateSkinState()
    {
        roleViewTop.UpdateSkins(m_selectRole);
    }

    #endregion

    /// <summary>
    /// Editor context-menu helper: for every Text under this object, including inactive ones, it
    /// writes a line of code that assigns a localized label.
    /// </summary>
    [ContextMenu("取得文字列表")]
    public void GetTextValue()
    {
        var texts = gameObject.GetComponentsInChildren<Text>(true);

        foreach (var item in texts)
        {
            var path =
                $"objList[(int)enumObjects.{item.name}].SetText(GetGameText(CostumesUI.{item.text}));//{item.text}";
            WritePathToText(path);
        }
    }
    static string WritePathFilePath = @"/../Others/elberia/Editor/WritePath.txt";
    /// <summary>
    /// Creates the file on the first write and appends afterwards; each call opens and closes the
    /// file.
    /// </summary>
    static void WritePathToText(string path)
    {
        if (!File.Exists(Application.dataPath + WritePathFilePath))
        {
            StreamWriter sw = File.CreateText(Application.dataPath + WritePathFilePath);
            sw.WriteLine(path);
            sw.Close();
        }
        else
        {
            StreamWriter sw = File.AppendText(Application.dataPath + WritePathFilePath);
            sw.WriteLine(path);
            sw.Close();
        }
    }
}
