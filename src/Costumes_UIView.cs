/*
 * Runs the costume screen, which has a home panel (a rotating showcase of featured costumes plus a
 * grid of roles) and a show panel (one role's costume cards plus wardrobe totals). Awake wires
 * buttons, creates a render-texture camera, and after costume data arrives from the network starts
 * a coroutine that switches the showcase every eight seconds. Opening a role pauses that coroutine
 * and rebuilds the show panel, whose 3D model is parented under the camera root and rotated by
 * both drag planes. Buying and wearing go through CostumeNetworkModule and refresh the cards
 * afterwards. UIInitEnd runs once, triggered by whichever of the first model load or SetWardrobe
 * finishes first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 角色换装
/// </summary>
public class Costumes_UIView : MainUIBase {
	
	/// <summary>
	/// 全部英雄（满足
	/// </summary>
    private List<RoleMain> m_allRole = new List<RoleMain>();
    /// <summary>
    /// Filled in Awake by GetGOs from the matching name array and indexed by the enum of the same
    /// panel.
    /// </summary>
    private GameObject[] CosHome;
    private GameObject[] CosShow;
    private GameObject[] Wardrobe;

    /// <summary>
    /// Each member's ordinal is its index in the array built from sCosHome, so both lists must keep
    /// the same order; the same pairing holds for eCosShow with sCosShow.
    /// </summary>
    private enum eCosHome { Titile, Screen, RoleName, CostumeName, mask, Scroll, CosRoleObj, BtnClose, BtnFilter,HomeDragPlane }
    private enum eCosShow { Title, Screen, CloseBtn, RoleName, CostumeName, Mask, Scroll, ShowObj, wardrobe,LockTip,LockTipText,ShowDragPlane };
    /// <summary>
    /// Pairs by position with sCosframe. The number slot for an ability is reached by adding
    /// RPS_Const.COS_PROPERTY_LENGTH to its text slot, which lines up only while that constant
    /// equals the gap between Ability1Text and Ability1Num (4 to 8, a gap of 4).
    /// </summary>
    private enum eCosframe { CosName, iconRoot, iconLight, growBG, Ability1Text, Ability2Text, Ablilty3Text, Ablilty4Text, Ability1Num, Ability2Num, Ablilty3Num, Ablilty4Num, onsale, salePrice, Apply, Lock,Using,ribbon_new,ribbon_onsale }
    /// <summary>
    /// Ability1 to Ability6 and Ability1Num to Ability6Num must stay contiguous, because Awake
    /// copies each run with a single ordinal range loop.
    /// </summary>
    private enum eWardrobe { WardrobeTitle, Ability1, Ability2, Ability3, Ability4, Ability5, Ability6, Ability1Num, Ability2Num, Ability3Num, Ability4Num, Ability5Num, Ability6Num,WardrobeTip }

    /// <summary>
    /// ☆名字
    /// </summary>
    string[] sCosHome = new string[] { "Text_title", "Leading_screen", "Text_name", "Text_skinname", "mask", "content", "Btn_skinshop_hero", "Btn_back", "Btn_Filter", "HomeDragPlane" };
    string[] sCosShow = new string[] { "Text_title","SkineShop_screen", "Btn_back", "Text_name", "Text_skinname", "mask", "content", "Btn_skinshop_heroskin", "Img_bg_ablility_frame", "Lock_Tip","TipText", "ShowDragPlane" };
    string[] sCosframe = new string[] { "RoleName", "hero_icon_root", "icon_bgLight", "Img_Bg02", "Text_ability01", "Text_ability02", "Text_ability03", "Text_ability04", "Text_ability01_num", "Text_ability02_num", "Text_ability03_num", "Text_ability04_num", "Btn_Buy", "Text_number", "Btn_Apply", "Btn_Lock","Img_Using", "ribbon_new", "ribbon_onsale" };
    string[] sWardrobe = new string[] { "WardrobeText", "Text_ability1", "Text_ability2", "Text_ability3", "Text_ability4", "Text_ability5", "Text_ability6", "Text_ability1_num", "Text_ability2_num", "Text_ability3_num", "Text_ability4_num", "Text_ability5_num", "Text_ability6_num","Text_tip" };

    /// <summary>
    /// Holds loaded models; every new load destroys the models listed here before adding itself.
    /// </summary>
    private List<GameObject> m_Role3DModel = new List<GameObject>();
    private GameObject m_Role3DCamera,m_Role3DCameraRoot;

    private GameObject mCosHome, mCosShow;

    #region 動態展示
    private List<Costume> m_ShowCostumeList = new List<Costume>();
    /// <summary>
    /// Index of the next showcase costume, advanced modulo the list length after each switch.
    /// </summary>
    private int m_randSeed;
    /// <summary>
    /// Set while the show panel is open; ShowCostumes waits on it instead of switching costumes.
    /// </summary>
    private bool m_PauseState;
    private readonly float ShowTimeLimit = 8; 
    #endregion
        

    /// <summary>
    /// Records the entrance of the first OpenCostumeView call only, which later decides whether Esc
    /// re-enables the global menu.
    /// </summary>
    private eCosEntrance m_wherein;
    private List<GameObject> m_CosObjs = new List<GameObject>();
    private bool isFirstInCosutme = true;

    private List<GameObject> m_ShowObjs = new List<GameObject>();

    private List<GameObject> m_WardrobeValueList = new List<GameObject>();
    private List<GameObject> m_WardrobeValueNumList = new List<GameObject>();

    /// <summary>
    /// Stays true until UIInitEnd has been called once, from setRole3DModel or SetWardrobe.
    /// </summary>
    private bool isInitEnd = true;

    public override void OnCreateUISend(params object[] iObjects)
    {
       
    }

    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        
    }

    private RoleMain m_currentRole;

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
       
    }

    /// <summary>
    /// 返回鍵
    /// </summary>
    public override void OnEscKeyCalled()
    {
        // Only an entrance through the show route turns the global menu back on when leaving.
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        if (m_wherein == eCosEntrance.show)
        {
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
                Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetMenuActiveTrue);
        }
		
		// The render-texture camera is destroyed before OnUIDismiss; the view itself is destroyed
		// in the dismiss callback.
		UnityEngine.Object.Destroy(m_Role3DCamera);
        OnUIDismiss(() => {
            DesrtoyUIView_MySelf();
        });
        
    }

    #region Awake
    void Awake()
    {
        mCosHome = GetGO(transform, "Home_root");
        mCosShow = GetGO(transform, "Show_root");
        // The home back button closes the whole view, while the show panel's back button (wired
        // below) only returns to home.
        GetGO(mCosHome.transform,"Btn_back").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        this.Create3DModelCamera();

        

        // The showcase starts only after both requests complete, first all costumes and then the
        // show list, so m_ShowCostumeList is filled before the coroutine reads it.
        Singleton<CostumeNetworkModule>.Ins.GetAllCostume(() => 
        {
            Singleton<CostumeNetworkModule>.Ins.GetCostumeShow(()=> 
            {
                m_ShowCostumeList = Singleton<CostumeModule>.Ins.GetCostumeShowList();
                // The integer overload excludes its upper bound, so with 5 showcase costumes the
                // start index falls in 0 to 3.
                m_randSeed = Random.Range(0, m_ShowCostumeList.Count - 1);
                StartCoroutine(ShowCostumes());
            });
        });


		CosHome = GetGOs(mCosHome.transform, sCosHome);
        CosShow = GetGOs(mCosShow.transform, sCosShow);
        // The wardrobe labels are searched under Show_root, the same root as the show panel
        // objects.
        Wardrobe = GetGOs(mCosShow.transform, sWardrobe);

        GetGO(mCosShow.transform,"Btn_back").AddComponent<BtnClickEvent>().OnBtnClickCall = backHome;
        CosHome[(int)eCosHome.BtnFilter].AddComponent<BtnClickEvent>().OnBtnClickCall = this.RoleFilter;

        m_allRole = Singleton<PreviewModule>.Ins.GetAllRoleList();

        // Copies the six ability name labels in ordinal order; the numeric labels are copied the
        // same way next, so index i of both lists refers to one wardrobe row.
        for(int slot = (int)eWardrobe.Ability1;slot<=(int)eWardrobe.Ability6;slot++)
        {
            m_WardrobeValueList.Add(Wardrobe[slot]);
        }

        for(int slot = (int)eWardrobe.Ability1Num;slot<=(int)eWardrobe.Ability6Num;slot++)
        {
            m_WardrobeValueNumList.Add(Wardrobe[slot]);
        }
    }

    void Start()
    {
        // The role grid is built here, after Awake has filled m_allRole.
        OnScrollGen();
    }
    #endregion


    /// <summary>
    /// 創建角色模型相機
    /// </summary>
    void Create3DModelCamera()
    {
        // The callback points the show panel's Screen RawImage at the camera's target texture, so
        // the model render appears on the show panel.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Role", (iRTCameraGObj) =>
        {
            m_Role3DCamera = iRTCameraGObj;
            m_Role3DCameraRoot = GetGO(iRTCameraGObj.transform, "root");

            CosShow[(int)eCosShow.Screen].GetComponent<RawImage>().texture
                = m_Role3DCamera.GetComponent<Camera>().targetTexture;
        });
    }
  

    /// <summary>
    /// The coroutine yields once; the model itself arrives later through the Create3DModel
    /// callback, which does the parenting and drag-plane binding.
    /// </summary>
    IEnumerator setRole3DModel(string _iRoleModel, int _starLv = 1)
    {
        string m_RoleModel = string.Format("{0}", _iRoleModel);

        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(m_RoleModel, _starLv, (iRole3DModel) =>
        {
            // Destroys every model loaded earlier so only the newest one stays under the camera
            // root.
            if (m_Role3DModel.Count > 0)
            {
                foreach (var freeHero in m_Role3DModel)
                {
                    UnityEngine.Object.Destroy(freeHero);
                }
            }
            m_Role3DModel.Add(iRole3DModel);
            
            // The camera root is missing if the camera has not been created yet or was destroyed
            // on Esc; the new model is then discarded.
            if (m_Role3DCameraRoot == null)
            {
                UnityEngine.Object.Destroy(iRole3DModel);
            }
            else
            {
                Utility.AddChild(iRole3DModel, m_Role3DCameraRoot);

                // Both drag planes are pointed at the same model, so dragging on either panel
                // rotates it; the component is added on first use and reused afterwards.
                if(CosHome[(int)eCosHome.HomeDragPlane].GetComponent<ModelRotateComponent>() == null)
                {
                    CosHome[(int)eCosHome.HomeDragPlane].AddComponent<ModelRotateComponent>().SetRotateModel(iRole3DModel, 10);
                }
                else
                {
                    CosHome[(int)eCosHome.HomeDragPlane].GetComponent<ModelRotateComponent>().SetRotateModel(iRole3DModel, 10);
                }

                if (CosShow[(int)eCosShow.ShowDragPlane].GetComponent<ModelRotateComponent>() == null)
                {
                    CosShow[(int)eCosShow.ShowDragPlane].AddComponent<ModelRotateComponent>().SetRotateModel(iRole3DModel, 10);
                }
                else
                {
                    CosShow[(int)eCosShow.ShowDragPlane].GetComponent<ModelRotateComponent>().SetRotateModel(iRole3DModel, 10);
                }
            }

            // The first finished model load can end initialization; SetWardrobe checks the same
            // flag, so UIInitEnd runs only once.
            if(isInitEnd)
            {
                UIInitEnd();
                isInitEnd = false;
            }
        });

        yield return null;
    }

    #region 一開始的全部英雄展示

    /// <summary>
    /// Rebuilds the role grid from m_allRole: destroys earlier clones, then clones the CosRoleObj
    /// template for each role and binds its click to OnOpenCostumeClick with that role.
    /// </summary>
    private void OnScrollGen()
    {
        if (m_CosObjs.Count != 0)
        {
            foreach (var objs in m_CosObjs)
            {
                Destroy(objs);
            }
        }
        m_CosObjs.Clear();

        foreach (RoleMain role in m_allRole)
        {
            var tmpObject = Instantiate(CosHome[(int)eCosHome.CosRoleObj]);
            m_CosObjs.Add(tmpObject);
            setRoleData(role, tmpObject);
            tmpObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<RoleMain>(role, OnOpenCostumeClick);
            Utility.AddChild(tmpObject, CosHome[(int)eCosHome.Scroll], false);
            // The clone is activated explicitly after being filled and parented under the scroll
            // content.
            tmpObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the showcase costume at m_randSeed and advances the index, for example from 2 back to
    /// 0 when there are 3 costumes; m_ShowCostumeList must be non-empty.
    /// </summary>
    private void OnCosShowCreat()
    {
        StartCoroutine(setRole3DModel(m_ShowCostumeList[m_randSeed].CostumesDataSetting.assetID, 1));
        // The role name comes from the costume's belongRoleInfo, so it names the role the costume
        // is for.
        CosHome[(int)eCosHome.RoleName].GetComponent<Text>().text = RPSUtility.Logic.GetRoleInfoData(m_ShowCostumeList[m_randSeed].CostumesDataSetting.belongRoleInfo).name;
        CosHome[(int)eCosHome.CostumeName].GetComponent<Text>().text = m_ShowCostumeList[m_randSeed].CostumesDataSetting.name;
        m_randSeed = (m_randSeed + 1) % m_ShowCostumeList.Count;
    }

    /// <summary>
    /// Loops for as long as the component lives. The pause is checked each fixed update before
    /// every switch, so opening the show panel mid-wait holds the next switch until backHome clears
    /// the pause.
    /// </summary>
    private IEnumerator ShowCostumes()
    {
        while (true)
        {
            while (m_PauseState)
            {
                yield return new WaitForFixedUpdate();
            }

            OnCosShowCreat();

            yield return new WaitForSeconds(ShowTimeLimit);
        }
    }

    /// <summary>
    /// The role icon is created asynchronously and attached under the clone's hero_icon_root; the
    /// labels are filled right away.
    /// </summary>
    private void setRoleData(RoleMain iRole, GameObject iObj)
    {
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (iRoleMain, iRoleMainIcon) => {
            iRoleMainIcon.SetIconType_Role(false);
            Utility.AddChild(iRoleMainIcon.gameObject, GetGO(iObj.transform, "hero_icon_root"));
        }, false, true);

        GetGO(iObj.transform, "Job_name").GetComponent<Text>().text =  iRole.RoleDataSetting.qualityTitle;
        GetGO(iObj.transform, "Role_name").GetComponent<Text>().text = iRole.InfoSetting.name;
    }

    /// <summary>
    /// 第一個角色button
    /// </summary>
    /// <param name="irole">角色本体</param>
    private void OnOpenCostumeClick(bool bi, RoleMain irole)
    {
        // Any role card opens the show panel for its role.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        OpenCostumeView(eCosEntrance.show, irole);
    }

    /// <summary>
    /// 打開換裝介面
    /// </summary>
    /// <param name="iEnter">來源</param>
    /// <param name="iRole">角色，主要是为了后面三个介面取资料</param>
    public void OpenCostumeView(eCosEntrance iEnter, RoleMain iRole)
    {
        // Only the first call records the entrance, so later switches between panels do not change
        // what Esc does.
        if (isFirstInCosutme)
        {
            m_wherein = iEnter;
            isFirstInCosutme = false;
        }

        if (iEnter == eCosEntrance.home)
        {
            mCosHome.SetActive(true);
            mCosShow.SetActive(false);
        }
        else if (iEnter == eCosEntrance.show)
        {
            mCosHome.SetActive(false);
            mCosShow.SetActive(true);

            // Pauses the showcase before the show panel loads this role's model, so the showcase
            // does not replace it.
            m_PauseState = true;

            ShowScrollGen(iRole);
        }

    }

    /// <summary>
    /// Returns to the home panel and lets the showcase resume; the model shown stays until the next
    /// showcase switch.
    /// </summary>
    private void backHome()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        OpenCostumeView(eCosEntrance.home, null);
        m_PauseState = false;
    }

    /// <summary>
    /// 角色條件筛选
    /// </summary>
    private void RoleFilter()
    {
        // The sort view's callback replaces the role list and rebuilds the grid.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(eSequenceRoleView.Costum, iRoleMainList =>
        {
            m_allRole = iRoleMainList;
            OnScrollGen();
        },false);
    }

    #endregion

    #region 角色換裝展示

    /// <summary>
    /// Rebuilds the show panel for a role: one card per costume, then the preview model, the names
    /// and the wardrobe totals.
    /// </summary>
    private void ShowScrollGen(RoleMain iRole)
    {
        List<Costume> tmp = Singleton<CostumeModule>.Ins.GetCostumesByRole(iRole);
        // Must be set before the cards are built, because SetShowObjData and SetWardrobeBtn read
        // m_currentRole to decide whether Apply is shown.
        m_currentRole = iRole;

        if (m_ShowObjs.Count != 0)
        {
            foreach (var objs in m_ShowObjs)
            {
                Destroy(objs);
            }
        }
        m_ShowObjs.Clear();

        foreach (Costume costume in tmp)
        {
            var tmpObject = Instantiate(CosShow[(int)eCosShow.ShowObj]);
            m_ShowObjs.Add(tmpObject);
            SetShowObjData(costume, tmpObject);

            // The same card and costume pair is handed to the card click and to the Apply or buy
            // handlers.
            CostumeFrame tmpCostumeFram = new CostumeFrame() { m_Obj = tmpObject, m_Cos = costume };
            SetWardrobeBtn(tmpCostumeFram);
            GetGO(tmpObject.transform,"Img_Bg01").AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(tmpCostumeFram, OnCostumeClick);
            Utility.AddChild(tmpObject, CosShow[(int)eCosShow.Scroll], false);
            // OnCostumeShowInit reads each card's costume back through this component.
            tmpObject.AddComponent<CostumeObj>().SetData(costume);
            tmpObject.SetActive(true);
        }

        // A role with a costume from GetACostumeByRole shows that costume's model and names;
        // otherwise the base model loads and the name labels are hidden.
        if(Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole) != null)
        {
            StartCoroutine(setRole3DModel(Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole).CostumesDataSetting.assetID, iRole.StarLv));
            OnCostumeShowInit(iRole);
            CosShow[(int)eCosShow.RoleName].GetComponent<Text>().text = RPSUtility.Logic.GetRoleInfoData(Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole).CostumesDataSetting.belongRoleInfo).name;
            CosShow[(int)eCosShow.CostumeName].GetComponent<Text>().text = Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole).CostumesDataSetting.name;
            CosShow[(int)eCosShow.RoleName].SetActive(true);
            CosShow[(int)eCosShow.CostumeName].SetActive(true);
        }
        else
        {
            StartCoroutine(setRole3DModel(iRole.RoleModelID, iRole.StarLv));
            CosShow[(int)eCosShow.RoleName].SetActive(false);
            CosShow[(int)eCosShow.CostumeName].SetActive(false);
        }
        
        SetWardrobe(iRole);
    }

    /// <summary>
    /// 換裝物件圖示
    /// </summary>
    /// <param name="icos">换装资料</param>
    /// <param name="iObj">换装Object</param>
    private void SetShowObjData(Costume icos, GameObject iObj)
    {
        // Resolves the card's children by the sCosframe names, so the indices follow eCosframe.
        var tmpObj = GetGOs(iObj.transform, sCosframe);
        tmpObj[(int)eCosframe.CosName].GetComponent<Text>().text = icos.CostumesDataSetting.name;

        int idx = 0;
        // Fills four ability rows from GetCostumeProperty, which must return at least four
        // entries. Ids below 7 print the raw value, others print Value / 100 as a percent with up
        // to two decimals: 1250 gives "+12.5%" and 300 gives "+3%".
        for (int textSlot = (int)eCosframe.Ability1Text; textSlot <= (int)eCosframe.Ablilty4Text; textSlot++)
        {
            tmpObj[textSlot].GetComponent<Text>().text = icos.GetCostumeProperty()[idx].Name;

            if (icos.GetCostumeProperty()[idx].Id < 7)
            {
                tmpObj[textSlot + RPS_Const.COS_PROPERTY_LENGTH].GetComponent<Text>().text = "+" + icos.GetCostumeProperty()[idx].Value;
            }
            else
            {
                tmpObj[textSlot + RPS_Const.COS_PROPERTY_LENGTH].GetComponent<Text>().text = string.Format("+{0:0.##}%", icos.GetCostumeProperty()[idx].Value / 100f);
            }

            idx++;
        }
        

       

        //头像
        if (tmpObj[(int)eCosframe.iconRoot].transform.childCount > 0)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(icos.CostumesDataSetting.iconID, _icon =>
            {

            }, tmpObj[(int)eCosframe.iconRoot].transform.GetChild(0).gameObject, tmpObj[(int)eCosframe.iconRoot]);
        }
        else
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(icos.CostumesDataSetting.iconID, _icon =>
            {

            }, null, tmpObj[(int)eCosframe.iconRoot]);
        }
       
         

        //按鈕
        switch (icos.costumeState)
        {
            case eCostumeState.used:
                tmpObj[(int)eCosframe.Using].SetActive(true);
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_new].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_onsale].SetActive(false);

                tmpObj[(int)eCosframe.iconLight].SetActive(true);
                tmpObj[(int)eCosframe.growBG].SetActive(false);
                break;
            case eCostumeState.have:
                tmpObj[(int)eCosframe.Using].SetActive(false);
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_new].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_onsale].SetActive(false);

                tmpObj[(int)eCosframe.iconLight].SetActive(false);
                tmpObj[(int)eCosframe.growBG].SetActive(false);

                // Apply is shown only when the player owns the role; its handler is rebound to a
                // fresh card and costume pair on each call.
                tmpObj[(int)eCosframe.Apply].SetActive(Singleton<RoleMainModule>.Ins.IsOwnedRolebyMainID(m_currentRole.RoleMainID));
                if(tmpObj[(int)eCosframe.Apply].GetComponent<BtnClickEvent>() == null)
                {
                    tmpObj[(int)eCosframe.Apply].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(new CostumeFrame() {m_Obj = iObj,m_Cos = icos },OnWearCostume);
                }
                else
                {
                    tmpObj[(int)eCosframe.Apply].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(new CostumeFrame() { m_Obj = iObj, m_Cos = icos }, OnWearCostume);
                }
                
                break;
            case eCostumeState.locked:
                tmpObj[(int)eCosframe.Using].SetActive(false);
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_new].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_onsale].SetActive(false);

                tmpObj[(int)eCosframe.iconLight].SetActive(false);
                tmpObj[(int)eCosframe.growBG].SetActive(true);
                break;
            case eCostumeState.onsale:
                tmpObj[(int)eCosframe.Using].SetActive(false);
                tmpObj[(int)eCosframe.onsale].SetActive(true);
                tmpObj[(int)eCosframe.ribbon_new].SetActive(false);
                tmpObj[(int)eCosframe.ribbon_onsale].SetActive(true);

                tmpObj[(int)eCosframe.iconLight].SetActive(false);
                tmpObj[(int)eCosframe.growBG].SetActive(false);

                // The price label shows the same unlockPrice that OnBuyCostume checks against the
                // diamond balance.
                tmpObj[(int)eCosframe.salePrice].GetComponent<Text>().text = icos.CostumesDataSetting.unlockPrice.ToString();
                break;
        }
    }
    
    /// <summary>
    /// 换装初始化
    /// </summary>
    void OnCostumeShowInit(RoleMain iRole)
    {

        // Clears every highlight, then highlights the card matching the role's costume and updates
        // the lock tip for it. When that costume is in use, every card whose state is used is
        // matched; otherwise the match is by costumeID.
        foreach(var go in m_ShowObjs)
        {
            GetGO(go.transform,"icon_bgLight").SetActive(false);
        }

        if(Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole).costumeState == eCostumeState.used)
        {
            foreach(var go in m_ShowObjs)
            {
                if(go.GetComponent<CostumeObj>().GetData().costumeState == eCostumeState.used)
                {
                    GetGO(go.transform, "icon_bgLight").SetActive(true);
                    SetUnlockCostumeTip(go.GetComponent<CostumeObj>().GetData());
                }
            }
        }
        else
        {
            foreach(var go in m_ShowObjs)
            {
                if(go.GetComponent<CostumeObj>().GetData().costumeID == Singleton<CostumeModule>.Ins.GetACostumeByRole(iRole).costumeID)
                {
                    GetGO(go.transform, "icon_bgLight").SetActive(true);
                    SetUnlockCostumeTip(go.GetComponent<CostumeObj>().GetData());
                }
            }
        }
    }

    /// <summary>
    /// 換裝道具点击動作
    /// </summary>
    /// <param name="iGo">换装点击道具</param> 
    void OnCostumeClick(bool ib, CostumeFrame iGo)
    {

        // Previews the clicked costume without equipping it: moves the highlight to the clicked
        // card and loads its model at star level 1.
        foreach(var go in m_ShowObjs)
        {
            GetGO(go.transform,"icon_bgLight").SetActive(false);
        }
        GetGO(iGo.m_Obj.transform, "icon_bgLight").SetActive(true);
        
        StartCoroutine(setRole3DModel(iGo.m_Cos.CostumesDataSetting.assetID,1));
        CosShow[(int)eCosShow.RoleName].GetComponent<Text>().text = RPSUtility.Logic.GetRoleInfoData(iGo.m_Cos.CostumesDataSetting.belongRoleInfo).name;
        CosShow[(int)eCosShow.CostumeName].GetComponent<Text>().text = iGo.m_Cos.CostumesDataSetting.name;
        CosShow[(int)eCosShow.RoleName].SetActive(true);
        CosShow[(int)eCosShow.CostumeName].SetActive(true);
       
        SetUnlockCostumeTip(iGo.m_Cos);
    }

    /// <summary>
    /// A locked costume shows the lock tip. An unlock quality of 0 uses the gain-hero text; any
    /// other quality is formatted into the quality-up text.
    /// </summary>
    void SetUnlockCostumeTip(Costume iCos)
    {
        if(iCos.costumeState == eCostumeState.locked)
        {
            CosShow[(int)eCosShow.LockTip].SetActive(true);
            if(Singleton<CostumeModule>.Ins.GetUnlockCostumeQuality(iCos) == 0)
            {
                CosShow[(int)eCosShow.LockTipText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.CostumesUI.gain_hero_unlock);
            }
            else
            {
                CosShow[(int)eCosShow.LockTipText].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.CostumesUI.quality_up_unlock),Singleton<CostumeModule>.Ins.GetUnlockCostumeQuality(iCos));
            }
           
        }
        else
        {
            CosShow[(int)eCosShow.LockTip].SetActive(false);
        }

    }

    /// <summary>
    /// 衣櫥按鈕設定
    /// </summary>
    void SetWardrobeBtn(CostumeFrame iCosFram)
    {
        // Sets the purchase and apply controls on a card. Onsale binds the sale button to
        // OnBuyCostume, have binds Apply to OnWearCostume, and locked shows the lock icon.
        var tmpObj = GetGOs(iCosFram.m_Obj.transform, sCosframe);

        switch (iCosFram.m_Cos.costumeState)
        {
            case eCostumeState.used:
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.Using].SetActive(true);
                tmpObj[(int)eCosframe.growBG].SetActive(false);
                break;
            case eCostumeState.have:
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.growBG].SetActive(false);
                tmpObj[(int)eCosframe.Apply].SetActive(Singleton<RoleMainModule>.Ins.IsOwnedRolebyMainID(m_currentRole.RoleMainID));
                if (tmpObj[(int)eCosframe.Apply].GetComponent<BtnClickEvent>() == null)
                {
                    tmpObj[(int)eCosframe.Apply].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(iCosFram, OnWearCostume);
                }
                else
                {
                    tmpObj[(int)eCosframe.Apply].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(iCosFram, OnWearCostume);
                }
                break;
            case eCostumeState.locked:
                tmpObj[(int)eCosframe.onsale].SetActive(false);
                tmpObj[(int)eCosframe.Apply].SetActive(false);

                tmpObj[(int)eCosframe.Lock].SetActive(true);
                tmpObj[(int)eCosframe.growBG].SetActive(true);
                break;
            case eCostumeState.onsale:
                tmpObj[(int)eCosframe.onsale].SetActive(true);
                tmpObj[(int)eCosframe.Apply].SetActive(false);
                tmpObj[(int)eCosframe.growBG].SetActive(false);
                if(tmpObj[(int)eCosframe.onsale].GetComponent<BtnClickEvent>() == null)
                {
                    tmpObj[(int)eCosframe.onsale].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(iCosFram, OnBuyCostume);
                }
                else
                {
                    tmpObj[(int)eCosframe.onsale].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<CostumeFrame>(iCosFram, OnBuyCostume);
                }
                break;
        }

    }


    /// <summary>
    /// Confirms the purchase in a two-button dialog whose cancel branch does nothing. On OK, a
    /// balance below unlockPrice opens the currency shop; otherwise the diamond check runs, then
    /// BuyCostume, and its callback refreshes the wardrobe, rewrites this card and previews it.
    /// </summary>
    void OnBuyCostume(bool bi, CostumeFrame iCos)
    {
      
        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_buy_confirm), string.Format(GetGameText(eGameText.DialogSentence.message_costume_buy),iCos.m_Cos.CostumesDataSetting.name, iCos.m_Cos.CostumesDataSetting.unlockPrice), () =>
         {
             return;
         }, () =>
         {
             if(Singleton<PlayerModule>.Ins.diamond.amount < iCos.m_Cos.CostumesDataSetting.unlockPrice)
             {
                 Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
             }
             else
             {
                 Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001,iCos.m_Cos.CostumesDataSetting.unlockPrice, () => {
                     Singleton<CostumeNetworkModule>.Ins.BuyCostume(iCos.m_Cos,()=> {
                         SetWardrobe(m_currentRole);
                         // Rewriting the existing card, not rebuilding the list, keeps the other
                         // cards and their bindings intact.
                         SetShowObjData(iCos.m_Cos, iCos.m_Obj);
                         OnCostumeClick(true,iCos);
                     });
                 });
             }
             
         });

       
    }

    /// <summary>
    /// After the equip request completes, the whole show panel is rebuilt, so every card picks up
    /// its new state.
    /// </summary>
    void OnWearCostume(bool bi, CostumeFrame iCos)
    {
        Singleton<CostumeNetworkModule>.Ins.UseCostume(m_currentRole, iCos.m_Cos,()=> {
            ShowScrollGen(m_currentRole);
        }, CostumeModule.UseActionType.Equip);
       
    }

    /// <summary>
    /// 給角色用的衣櫥
    /// </summary>
    /// <param name="irole">角色</param>
    void SetWardrobe(RoleMain irole)
    {
        // Clears all six rows first, so a role with fewer buffs than the previous one leaves no
        // stale text.
        for (int i = 0; i < m_WardrobeValueList.Count; i++)
        {
            m_WardrobeValueList[i].GetComponent<Text>().text = string.Empty;
            m_WardrobeValueNumList[i].GetComponent<Text>().text = string.Empty;
        }

        // The list may hold at most six entries, the number of wardrobe rows; numbers are
        // formatted the same way as on the cards, with ids below 7 raw and the rest as a percent.
        List<PropertyType> tmpList = Singleton<CostumeModule>.Ins.wardrobeBuffValue(irole);

        if (tmpList.Count == 0)
        {
            // With no buffs, only the first row shows the no-costume text.
            m_WardrobeValueList[0].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.CostumesUI.nocostume);
        }
        else
        {
            for (int i = 0; i < tmpList.Count; i++)
            {
                m_WardrobeValueList[i].GetComponent<Text>().text = tmpList[i].Name;
                if (tmpList[i].Id < 7)
                {
                    m_WardrobeValueNumList[i].GetComponent<Text>().text = "+" + tmpList[i].Value;

                }
                else
                {
                    m_WardrobeValueNumList[i].GetComponent<Text>().text = string.Format("+{0:0.##}%", tmpList[i].Value / 100f);
                }
            }
        }

        if(isInitEnd)
        {
            UIInitEnd();
            isInitEnd = false;
        }
    }
    #endregion
}

/// <summary>
/// Pairs a card GameObject with its Costume so click, buy and wear handlers can update both.
/// </summary>
class CostumeFrame
{
    public GameObject m_Obj;
    public Costume m_Cos;
}
