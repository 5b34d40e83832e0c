/*
 * Shows one of several congratulation panels inside a single view: goddess unseal or level-up,
 * player level-up, achievement, subscription, training puppet upgrade, training experience gain,
 * mood refresh, role star or quality up, and a destiny list. Awake looks up the panel roots and
 * their children once, into arrays indexed by the enums, and then hides every panel. A caller then
 * invokes one of the Set or Congradulate methods. That method turns on its panel, fills its texts,
 * shows the particle root and rebinds the LeaveBlackBG click handler that closes the view. The
 * experience panel adds a nested RuningBar component that animates a bar across any levels gained
 * and reports each frame to a callback that rewrites the experience fraction. A loading counter is
 * raised in Awake and lowered one frame after Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static RPSUtility;
using com.teldatia.game.protobuf;


/// <summary>
/// All Set methods share this one instance and the single LeaveBlackBG object, so the click handler
/// and InputID set by the most recent Set call are the ones that take effect.
/// </summary>
public class Global_Congratulation_UIView : MainUIBase
{
    //************UI assignment area***************//
    GameObject[] Congrats;       //try to add variable show congratulate like level up, get item etc
    GameObject[] GoddessLvUp;    //level up page
    GameObject[] GoddessUnlock;  //before level up page
    GameObject[] RoleArea;		 //special congratulate part (dedicate to role or star up)
    GameObject[] Stars;		     //special congratulate part (dedicate to total star lv up,include primary and sub)

    /// <summary>
    /// Filled in Awake from the GoddessLvUp entries arrow1 to arrow4. It holds four objects in the
    /// same slot order as OriginBuff, and SetGoddessData indexes all three lists with the same buff
    /// index.
    /// </summary>
    List<GameObject> Arrows = new List<GameObject>();
    List<GameObject> OriginBuff = new List<GameObject>();
    /// <summary>
    /// Filled from buffAfter1 up to, but not including, eGoddessLvUp.MAX, so its range runs past
    /// buffAfter4 and takes in the BtnConfirm entry as well.
    /// </summary>
    List<GameObject> AfterBuff = new List<GameObject>();

    /// <summary>
    /// Child names of the panel roots, resolved in Awake. Their order must match eCongrats because
    /// Congrats is indexed by that enum.
    /// </summary>
    string[] sCongrats =
   {
        "Goddess_Title01_all",          
        "Goddess_Title02_all",       
        "Achievement_Title_all",	 
        "hero_Title01_all",
        "Train_Finish_text_all",
        "Train_WoodUp_text_all",
        "EquipStarUp_all",
        "FinalResult__Particle_all",
    };

    /// <summary>
    /// Names under the goddess level-up root, in eGoddessLvUp order. The entry count, 18, equals
    /// eGoddessLvUp.MAX, and the Awake loops depend on that positions line up.
    /// </summary>
    string[] sGoddessLvUp =
    {
        "Text_content_title",          //0
        "Text_content_title01",        //1
        "Text_content_title02",        //2
        "Text_content_origin_level",   //3
        "Text_content_evolution_level",//4
        "Club_Lvcontent_arraw02",
        "Club_Lvcontent_arraw03",
        "Club_Lvcontent_arraw04",
        "Club_Lvcontent_arraw05",
        "Text_content_01", 
        "Text_content_02",
        "Text_content_03",
        "Text_content_04",
        "Text_content_01_up",
        "Text_content_02_up",
        "Text_content_03_up",
        "Text_content_04_up",
        "Btn_confirm"
    };

    /// <summary>
    /// Indexed by eGoddessUnlock, so the order must match that enum.
    /// </summary>
    string[] sGoddessUnlock =
    {
        "Text_content_title",
        "Btn_confirm"
    };


    /// <summary>
    /// Indexed by eRoleArea. StarAll must keep position 2, because Stars is resolved under it.
    /// </summary>
    string[] sRoleArea =
    {
        "Text_content_heroStarUP",  //0
        "Text_content_ability",     //1
        "SoulShard_StarAll",         //2
        "Btn_confirm"  
    };
		
    /// <summary>
    /// Indexed by eStars. Only the first six are lit by SetRoleStarData, which hides the rest.
    /// </summary>
    string[] sStars =
    {
        "Star_1",                   //0
        "Star_2",                   //1
        "Star_3",                   //2
        "Star_4",                   //3
        "Star_5",					//4
        "Star_6",                   //5
        "Star_7",                   //6
        "Star_8",                   //7
        "Star_9",                   //8
        "Star_10"					//9
    };

    /// <summary>
    /// MAX equals the number of names in sCongrats (8) and bounds the hiding loop in closeAllObjs.
    /// ShowParticle is the particle root that each Set method switches on last.
    /// </summary>
    enum eCongrats
    {
        GoddessLvUpTitle,
        GoddessUnlockTitle,
        AchieventTitle,
        HeroStarUpTitle,
        TrainFinishText,
        Train_WoodUp_text,
        Equip_StarUp,
        ShowParticle,
        MAX
    }

    /// <summary>
    /// Index layout used by the Awake loops: arrows sit at 5 to 8, original buff texts at 9 to 12,
    /// upgraded buff texts at 13 to 16 and the confirm button at 17. Inserting a member here or a
    /// name in sGoddessLvUp shifts all three derived lists.
    /// </summary>
    enum eGoddessLvUp
    {
        congrats_text,          //0   
        goddessLvTitle,        //1   
        goddessBuffTitle,      //2   
        old_lv,                //3   
        new_lv,                //4  
        arrow1, //            5
        arrow2,  
        arrow3,
        arrow4,
        buffOrigin1,
        buffOrigin2,
        buffOrigin3,
        buffOrigin4,
        buffAfter1,
        buffAfter2,
        buffAfter3,
        buffAfter4,
        BtnConfirm,
        MAX
    }

    /// <summary>
    /// MAX equals the two names in sGoddessUnlock.
    /// </summary>
    enum eGoddessUnlock                     
    {
        GoddessUnlockText,             //0
        BtnConfirm,                    //1
        MAX                            
    }

    /// <summary>
    /// Has no MAX member. StarAll (2) is also the root whose children are resolved into Stars.
    /// </summary>
    enum eRoleArea
    {
        HeroStarUpText,			            //0
        RoleAbilityValue,                   //1
        StarAll,                            //2
        BtnConfirm
    }

    /// <summary>
    /// Max is 10, the number of names in sStars. SetRoleStarData splits the range at star6 and
    /// star7.
    /// </summary>
    enum eStars
    {
        star1,     //0
        star2,     //1
        star3,      //2
        star4,      //3
        star5,		//4
        star6,      //5
        star7,      //6
        star8,      //7
        star9,      //8
        star10,		//9
        Max         
    }
    
    /// <summary>
    /// Not tied to a field array. It indexes the local array built in
    /// CongradulateRoleGainExp_General, whose 16 names are passed in this same order.
    /// </summary>
    enum eTraining
    {
        iconRoot,//0
        roleName,//1
        roleOriginalLv,//2
        roleOriginalAb,//3
        roleEvolutionLv,//4
        roleEvolutionAb,//5
        arrow_LvUp,//6
        arrow_AbUp,//7
        blood,//8
        roleAb_PhyDefence,//9
        phyOrMag_Attack,//10
        magDefence,//11
        gainExp,//12
        img_Bar_Bg,//13
        Btn_confirm,//14
        Bg,//15
    }

    /// <summary>
    /// Close callbacks stored by the matching Set method and run by the private handler bound to
    /// LeaveBlackBG. The handlers check each one for null before calling it.
    /// </summary>
    private Action mGoddessUnlock_CloseCallBack;
    private Action mGoddessLevelUpUI_CloseCallBack;
    /// <summary>
    /// Called without a null check in RefreshMoodClick, so SetMoodRefresh must be given a non-null
    /// action.
    /// </summary>
    private Action AfterMoodeClick;
    private Action mOnRoleStarUpUI_CloseCallBack;
    private Action mOnRoleQualityUpUI_CloseCallBack;
    //************UI assignment area***************//

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    /// <summary>
    /// Plays the back sound and destroys the view through DesrtoyUIView_MySelf. It runs none of the
    /// stored close callbacks; those run only through the LeaveBlackBG handlers, several of which
    /// call this method after their own work.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// Destroys the view's GameObject directly, with no sound and no callback.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    /// <summary>
    /// Builds all lookup arrays once. Every Set method reads them, so it has to be called after
    /// Awake has run. The loading counter raised here is lowered in DelayCloseLoading.
    /// </summary>
    void Awake()
    {
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        //***********assignemt game object***************//
        Congrats = GetGOs(transform, sCongrats);                   //find each gameobject from scene

        // Child arrays are looked up under panel roots taken from Congrats, and Stars under the
        // RoleArea StarAll entry, so Congrats and RoleArea must be filled before the lines that
        // read them.
        GoddessLvUp = GetGOs(Congrats[(int)eCongrats.GoddessLvUpTitle].transform, sGoddessLvUp);
        GoddessUnlock = GetGOs(Congrats[(int)eCongrats.GoddessUnlockTitle].transform, sGoddessUnlock);
        RoleArea = GetGOs(Congrats[(int)eCongrats.HeroStarUpTitle].transform, sRoleArea);
        Stars = GetGOs(RoleArea[(int)eRoleArea.StarAll].transform, sStars);

		// Copies indices 5 to 8 into Arrows, 9 to 12 into OriginBuff, and 13 up to but not
		// including MAX (18) into AfterBuff. This keeps the lists aligned by buff slot, so slot 0
		// of each refers to the same row.
		for(int i = (int)eGoddessLvUp.arrow1; i < (int)eGoddessLvUp.buffOrigin1; ++i)
		{
			Arrows.Add (GoddessLvUp[i]);
		}
		for(int j = (int)eGoddessLvUp.buffOrigin1; j <= (int)eGoddessLvUp.buffOrigin4; ++ j)
		{
			OriginBuff.Add (GoddessLvUp[j]);
		}

		for(int k = (int)eGoddessLvUp.buffAfter1; k < (int)eGoddessLvUp.MAX; ++k)
		{
			AfterBuff.Add (GoddessLvUp[k]);
		}
        //***********assignemt game object***************//


        //*************congrats UI close*****************//
        closeAllObjs();
        //*************congrats UI close*****************//
    }

    /// <summary>
    /// Hides every Congrats root from index 0 to MAX - 1, the particle root included, so nothing
    /// shows until a Set method turns on its own panel. LeaveBlackBG is then switched on so its
    /// click handler can close the view.
    /// </summary>
    void closeAllObjs()
    {
        for (int i = 0; i < (int)eCongrats.MAX; ++i)
        {
            Congrats[i].SetActive(false);
        }



        //************detect BG click close ***********//
        GetGO("LeaveBlackBG").SetActive(true);                       //close with ESC key 
        //************detect BG click close ***********//
    }

    /// <summary>
    /// Plays the celebration sound once for the view, marks initialisation done, then starts the
    /// deferred loading release.
    /// </summary>
    void Start()
    {
        Singleton<SoundModule>.Ins.PlaySE("07_Celebration", string.Empty);
        UIInitEnd();
        StartCoroutine(DelayCloseLoading());
    }

    /// <summary>
    /// Waits one frame before lowering the loading counter raised in Awake, so the count stays
    /// raised through the view's first frame.
    /// </summary>
    IEnumerator DelayCloseLoading()
    {
        yield return null;
        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    //goddess unlock UI data set and let it display
    public void SetGoddessUnlock(Goddess iGod, Action iCloseCallBack = null)
    {
        // Stores the optional callback for OnGoddessUnlockUIClose, fills the unseal message with
        // the goddess name, and binds the background click to that handler.
        mGoddessUnlock_CloseCallBack = iCloseCallBack;
        Congrats[(int)eCongrats.GoddessUnlockTitle].SetActive(true); //default confirm button slide down because of invisible congrats title,so set active true
        Text mGoddessUnlockText = GoddessUnlock[(int)eGoddessUnlock.GoddessUnlockText].GetComponent<Text>();
        mGoddessUnlockText.text = string.Format(GetGameText(eGameText.UIPhrase.GoddessUI.congratulations_goddess_unseal), iGod.GoddessDataSetting.goddessName);

        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = OnGoddessUnlockUIClose;                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Plays the into sound, runs the optional stored callback, then destroys the view.
    /// </summary>
    void OnGoddessUnlockUIClose()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        if (mGoddessUnlock_CloseCallBack != null)
        {
            mGoddessUnlock_CloseCallBack();
        }

        DesrtoyUIView_MySelf();
    }


    //level up UI data set and let it display (UI page :level congratluate)
    public void SetGoddessData(Int32 ioldLv,Int32 inewLv, Action iCloseCallBack = null)
    {
        // Fills the goddess level-up panel with the two level numbers and one row per goddess
        // buff, showing each buff's value at the old and the new level. It stores the callback for
        // OnGoddessLevelUpUIClose.
        mGoddessLevelUpUI_CloseCallBack = iCloseCallBack;
        Congrats[(int)eCongrats.GoddessLvUpTitle].SetActive(true); //default confirm button slide down because of invisible congrats title,so set active true
        GoddessLvUp[(int)eGoddessLvUp.congrats_text].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.message_goddess_lv_up);
        GoddessLvUp[(int)eGoddessLvUp.goddessLvTitle].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.GoddessUI.goddess_lv_txt);
        GoddessLvUp[(int)eGoddessLvUp.goddessBuffTitle].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.title_goddess_buff);
        // Buff rows come from the goddess currently in use rather than from a parameter, while the
        // two level numbers come from the arguments.
        Goddess goddess = Singleton<GoddessModule>.Ins.GetGoddessInUse(); //取得女神資料
        GoddessLvUp[(int)eGoddessLvUp.old_lv].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), ioldLv);
        GoddessLvUp[(int)eGoddessLvUp.new_lv].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), inewLv);
        
        // Hides every entry from arrow1 through BtnConfirm. Only the rows for existing buffs are
        // switched back on in the loop below, so unused slots stay hidden.
        for (int i = (int)eGoddessLvUp.arrow1; i < (int)eGoddessLvUp.MAX; ++i)
        {
            GoddessLvUp[i].SetActive(false);
        }
        string originValue;
        string effectTo;
        // Arrows and OriginBuff have four slots each, so this loop can index them only while the
        // buff list holds at most four entries.
        Int32 Count = goddess.GoddessDataSetting.GetGoddessBuff().Count;
        for (int i = 0; i < Count; ++i)
        { 
            string title = goddess.GoddessDataSetting.GetGoddessBuff()[i].properityID.name;
            // Each value is (baseValue + growthValue * level) / 100f. For example, with base 500
            // and growth 20, level 3 gives 560 / 100 = 5.6 and level 4 gives 580 / 100 = 5.8. Each
            // result is passed through the percent text format and prefixed with the property
            // name.
            originValue = string.Format(GetGameText(eGameText.UIPhrase.Global.percent), ((goddess.GoddessDataSetting.GetGoddessBuff()[i].baseValue + goddess.GoddessDataSetting.GetGoddessBuff()[i].growthValue * ioldLv) / 100f).ToString());
            effectTo = string.Format(GetGameText(eGameText.UIPhrase.Global.percent), ((goddess.GoddessDataSetting.GetGoddessBuff()[i].baseValue + goddess.GoddessDataSetting.GetGoddessBuff()[i].growthValue * inewLv) / 100f).ToString());          
            Arrows[i].SetActive(true);
            OriginBuff[i].SetActive(true);
            AfterBuff[i].SetActive(true);
            OriginBuff[i].GetComponent<Text>().text = title + originValue;
            AfterBuff[i].GetComponent<Text>().text = title + effectTo;
        }


        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = OnGoddessLevelUpUIClose;                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 
        Singleton<LoadingViewModule>.Ins.Loading(false,false);
       
        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    void OnGoddessLevelUpUIClose()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        if (mGoddessLevelUpUI_CloseCallBack != null)
        {
            mGoddessLevelUpUI_CloseCallBack();
        }
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// Reuses the goddess level-up panel for a player level-up. Row 1 compares max energy from
    /// PlayerLevelData at beforeLevel and afterLevel. Row 2 compares the energy from
    /// GetEnergy_BeforeBraodcast with energy.itemAmount from the response. Rows 3 and 4 and their
    /// arrows are hidden. The other entries keep whatever state they already had, because this
    /// method does not reset them.
    /// </summary>
    public void SetPlayerLvData(LvUpReturnEnergyBC iLvUpReturnEnergyBC , Action iOnClickAcion)
    {
        Congrats[(int)eCongrats.GoddessLvUpTitle].SetActive(true);
        GoddessLvUp[(int)eGoddessLvUp.old_lv].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iLvUpReturnEnergyBC.beforeLevel);
        GoddessLvUp[(int)eGoddessLvUp.new_lv].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iLvUpReturnEnergyBC.afterLevel);

        GoddessLvUp[(int)eGoddessLvUp.congrats_text].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.message_player_lv_up);
        GoddessLvUp[(int)eGoddessLvUp.goddessLvTitle].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.TrainingUI.player_Lv);
        GoddessLvUp[(int)eGoddessLvUp.goddessBuffTitle].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.message_player_attribute_up);
        GoddessLvUp[(int)eGoddessLvUp.buffOrigin1].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.energy_max_colon), Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV,iLvUpReturnEnergyBC.beforeLevel).maxEnergy);
        GoddessLvUp[(int)eGoddessLvUp.buffAfter1].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.energy_max_colon), Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, iLvUpReturnEnergyBC.afterLevel).maxEnergy);
        int currentEnergy = Singleton<BroadcastResNetWorkModule>.Ins.GetEnergy_BeforeBraodcast();
        GoddessLvUp[(int)eGoddessLvUp.buffOrigin2].GetComponent<Text>().text =  string.Format(GetGameText(eGameText.UIPhrase.Global.energy_old_colon),currentEnergy);
        GoddessLvUp[(int)eGoddessLvUp.buffOrigin3].SetActive(false);
        GoddessLvUp[(int)eGoddessLvUp.buffOrigin4].SetActive(false);
        GoddessLvUp[(int)eGoddessLvUp.arrow3].SetActive(false);
        GoddessLvUp[(int)eGoddessLvUp.arrow4].SetActive(false);
        GoddessLvUp[(int)eGoddessLvUp.buffAfter2].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.energy_new_colon), iLvUpReturnEnergyBC.energy.itemAmount);
        GoddessLvUp[(int)eGoddessLvUp.buffAfter3].SetActive(false);
        GoddessLvUp[(int)eGoddessLvUp.buffAfter4].SetActive(false);


        // The close lambda runs OnEscKeyCalled first and then iOnClickAcion, which it calls
        // without a null check, so callers must pass an action.
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).SetBtnClick_CallWithCustomObj<Int32>(0, (bool iBool, Int32 iValue) => { OnEscKeyCalled(); iOnClickAcion(); }, "-1");                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// The locals below name positions in the array returned by GetGOs, so they must follow the
    /// order of the eight names passed to it.
    /// </summary>
    public void SetAchievement(AchievementData iAchievementData , Action iOnClickAcion)
    {
        Congrats[(int)eCongrats.AchieventTitle].SetActive(true);   //default confirm button slide down because of invisible congrats title,so set active true

        var _text_Title = 0;
        var _text_Congrat_01 = 1;
        var _text_Congrat_02 = 2;
        var _text_02 = 3;
        var _text_03 = 4;
        var _parent_medalIcon = 5;
        var _btn_Confirm = 6;
        var _textS_Tips = 7;

        GameObject[] _ary_TextLayoutGO = GetGOs(Congrats[(int)eCongrats.AchieventTitle].transform, "Text_content_title" , "Text_content_congrat01" , "Text_content_congrat02" , "Text_content_02" , "Text_content_03" , "Icon_root" , "Btn_confirm" , "Text_Tips");

        // The medal icon prefab is named by the achievement's medal and is parented under
        // Icon_root inside the creation callback.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAchievementData.groupID.medalID.iconName,(GameObject iCreateGObj)=>
        {
            Utility.AddChild(iCreateGObj, _ary_TextLayoutGO[_parent_medalIcon]);
        });

        _ary_TextLayoutGO[_text_Title].SetText(eGameText.UIPhrase.SpecialWord.getAchievement);
        _ary_TextLayoutGO[_text_Congrat_01].SetText(eGameText.UIPhrase.SpecialWord.congratulation);

        // The achievement description is itself a format string, filled here with the achievement
        // count.
        _ary_TextLayoutGO[_text_Congrat_02].SetText(string.Format(iAchievementData.depiction, iAchievementData.count));
        _ary_TextLayoutGO[_text_02].SetText(eGameText.UIPhrase.CongratulateUI.achievment);
        _ary_TextLayoutGO[_text_03].SetText(eGameText.UIPhrase.SpecialWord.sendToMail);

        GetGO(_ary_TextLayoutGO[_btn_Confirm].transform, "Text").SetText(eGameText.UIPhrase.Global.Confirm_text);

        _ary_TextLayoutGO[_textS_Tips].SetText(eGameText.UIPhrase.Global.click_Anywhere);




        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).SetBtnClick_CallWithCustomObj<Int32>(0, (bool iBool, Int32 iValue) => { OnEscKeyCalled(); iOnClickAcion(); }, "-1");                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Reuses the achievement panel but hides all of it except the description text and the
    /// tap-anywhere tip. Unlike SetAchievement, the close action is optional and is checked for
    /// null.
    /// </summary>
    public void SetSubscribeData(SubscribeData iSubscribeData , Action iOnClickAcion = null)
    {
        Congrats[(int)eCongrats.AchieventTitle].SetActive(true);

        var _text_Title = 0;
        var _text_Congrat_01 = 1;
        var _text_Congrat_02 = 2;
        var _text_02 = 3;
        var _text_03 = 4;
        var _parent_medalIcon = 5;
        var _btn_Confirm = 6;
        var _textS_Tips = 7;

        GameObject[] _ary_TextLayoutGO = GetGOs(Congrats[(int)eCongrats.AchieventTitle].transform, "Text_content_title", "Text_content_congrat01", "Text_content_congrat02", "Text_content_02", "Text_content_03", "Icon_root", "Btn_confirm" , "Text_Tips");

        _ary_TextLayoutGO[_text_Title].SetActive(false);
        _ary_TextLayoutGO[_text_Congrat_01].SetActive(false);
        _ary_TextLayoutGO[_text_Congrat_02].SetActive(true);
        _ary_TextLayoutGO[_text_02].SetActive(false);
        _ary_TextLayoutGO[_text_03].SetActive(false);
        _ary_TextLayoutGO[_parent_medalIcon].SetActive(false);
        _ary_TextLayoutGO[_btn_Confirm].SetActive(false);
        _ary_TextLayoutGO[_textS_Tips].SetActive(true);

        var _content_title_subscribeSuccess =  string.Format(GetGameText(eGameText.UIPhrase.Iap.subscription_success), iSubscribeData.subscribeTitle);
        // Formats the success title with subscribeTitle and wraps it with the format_origin text.
        // It then appends the description after its own GetTextByNewLineSymbol pass and runs the
        // whole string through GetTextByNewLineSymbol once more.
        string _text = string.Format(GetGameText(eGameText.UIPhrase.Global.format_origin), _content_title_subscribeSuccess) + Utility.GetTextByNewLineSymbol(iSubscribeData.depiction);
        _ary_TextLayoutGO[_text_Congrat_02].SetText(Utility.GetTextByNewLineSymbol(_text));
        _ary_TextLayoutGO[_textS_Tips].SetText(eGameText.UIPhrase.Global.click_Anywhere);

        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).SetBtnClick_CallWithCustomObj<Int32>(0, (bool iBool, Int32 iValue) => { OnEscKeyCalled(); if (iOnClickAcion != null) { iOnClickAcion(); } }, "-1");                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Compares the training settings for the level below iPuppetLv with those for iPuppetLv. For
    /// example, iPuppetLv 5 shows level 4 against level 5, and the title states the amount and coin
    /// type from the level 4 settings. On close, iOnLeftAction runs before OnEscKeyCalled.
    /// </summary>
    public void Congradulate_PuppetUpgrade(int iPuppetLv , Action iOnLeftAction)
    {
        Congrats[(int)eCongrats.Train_WoodUp_text].SetActive(true);

        var _preLv = iPuppetLv - 1;
        var _nextLv = iPuppetLv;

        var _previousSettings = Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(_preLv);
        var _nextSettings = Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(_nextLv);

        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_origin_number_01").SetText(eGameText.UIPhrase.Global.lv_text, _previousSettings.trainingLV);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_evolution_number_01").SetText(eGameText.UIPhrase.Global.lv_text, _nextSettings.trainingLV);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_origin_number_02").SetText(eGameText.UIPhrase.TrainingUI.form_per_minute, _previousSettings.trainingExp);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_evolution_number_02").SetText(eGameText.UIPhrase.TrainingUI.form_per_minute, _nextSettings.trainingExp);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_content_title").SetText(eGameText.UIPhrase.CongratulateUI.cost_diamond_to_upgrade_puppet, _previousSettings.amount.ToString() + _previousSettings.coinType.name);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_title_01").SetText(eGameText.UIPhrase.TrainingUI.puppet_lv);
        GetGO(Congrats[(int)eCongrats.Train_WoodUp_text].transform, "Text_title_02").SetText(eGameText.UIPhrase.TrainingUI.puppet_exp);
    
        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).SetBtnClick_CallWithCustomObj<Int32>(0, (bool iBool, Int32 iValue) => { iOnLeftAction(); OnEscKeyCalled(); }, "-1");                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Shows the old and new level, power and four stats of a trained role, plus the experience
    /// gained, and animates an experience bar from the old state to the new one. Tapping Bg skips
    /// the animation; tapping LeaveBlackBG runs iOnLeftAction and closes the view.
    /// </summary>
    public void CongradulateRoleGainExp_General(RoleMain iTrainingOver_NewRole , RoleMain iOldTrainingRole , Action iOnLeftAction)
    {
        Congrats[(int)eCongrats.TrainFinishText].SetActive(true);

        GameObject[] _ary_LayoutObj = GetGOs(Congrats[(int)eCongrats.TrainFinishText].transform, "RoleIcon_root", "Text_name", "Text_origin_level", "Text_origin_ability", "Text_evolution_level", "Text_evolution_ability", "Img_arraw_level", "Img_arraw_ability", "Club_Ability_01", "Club_Ability_02", "Club_Ability_03", "Club_Ability_04", "Text_Exp", "Img_Bar_Bg", "Btn_confirm" , "Bg");

        // The gained amount is the new total minus the old one; for example, 1200 - 900 shows 300.
        _ary_LayoutObj[(int)eTraining.gainExp].SetText(eGameText.UIPhrase.Global.experience , iTrainingOver_NewRole.Exp - iOldTrainingRole.Exp);

        // The role icon is attached under RoleIcon_root inside the icon callback, with
        // SetIconType_Role(false) applied after attaching.
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iTrainingOver_NewRole, (RoleMain iRole, RoleMainIcon iRoleIcon) =>
        {
            Utility.AddChild_OnlyMe(iRoleIcon.gameObject, _ary_LayoutObj[(int)eTraining.iconRoot]);
            iRoleIcon.SetIconType_Role(false);
        });  

        _ary_LayoutObj[(int)eTraining.roleName].SetText(iTrainingOver_NewRole.Name);
        _ary_LayoutObj[(int)eTraining.roleOriginalLv].SetText(eGameText.UIPhrase.Global.lv_text, iOldTrainingRole.Level);
        _ary_LayoutObj[(int)eTraining.roleOriginalAb].SetText(iOldTrainingRole.RolePower.ToString());
        _ary_LayoutObj[(int)eTraining.roleEvolutionLv].SetText(eGameText.UIPhrase.Global.lv_text, iTrainingOver_NewRole.Level);
        _ary_LayoutObj[(int)eTraining.roleEvolutionAb].SetText(iTrainingOver_NewRole.RolePower.ToString());

        // The new level, new power, the arrows and every upgraded stat number are shown only when
        // the level rose. With no level gain, only the old values remain visible.
        bool _bool_Lv_Ab_UpState = iTrainingOver_NewRole.Level > iOldTrainingRole.Level; 
        _ary_LayoutObj[(int)eTraining.roleEvolutionLv].SetActive(_bool_Lv_Ab_UpState);
        _ary_LayoutObj[(int)eTraining.roleEvolutionAb].SetActive(_bool_Lv_Ab_UpState);
        _ary_LayoutObj[(int)eTraining.arrow_LvUp].SetActive(_bool_Lv_Ab_UpState);
        _ary_LayoutObj[(int)eTraining.arrow_AbUp].SetActive(_bool_Lv_Ab_UpState);


        List<PropertyType> _list_OldRoleAbAndValues = iOldTrainingRole.GetRoleValueList();
        List<PropertyType> _list_NewRoleAbAndValues = iTrainingOver_NewRole.GetRoleValueList();

        // Positions in the property lists, so each list must hold at least four entries. The four
        // slots below take them in the order 0, 2, 1, 3, which means the slot names do not match
        // the stats they show.
        byte phy_Att = 0;
        byte phy_Def = 1;
        byte mag_Att = 2;
        byte mag_Def = 3;

        Transform _tf_ability01 = _ary_LayoutObj[(int)eTraining.blood].transform;
        GetGO(_tf_ability01 , "Text_title_01").SetText(_list_OldRoleAbAndValues[phy_Att].Name);
        GetGO(_tf_ability01 , "Text_origin_number_01").SetText(_list_OldRoleAbAndValues[phy_Att].Value.ToString());
        GetGO(_tf_ability01, "Text_evolution_number_01 (1)").SetText(_list_NewRoleAbAndValues[phy_Att].Value.ToString());
        GetGO(_tf_ability01 , "Text_evolution_number_01 (1)").SetActive(_bool_Lv_Ab_UpState);
        GetGO(_tf_ability01 , "Img_arraw_ability_01").SetActive(_bool_Lv_Ab_UpState);

        Transform _tf_ability02 = _ary_LayoutObj[(int)eTraining.roleAb_PhyDefence].transform;
        GetGO(_tf_ability02 , "Text_title_02").SetText(_list_OldRoleAbAndValues[mag_Att].Name);
        GetGO(_tf_ability02 , "Text_origin_number_02").SetText(_list_OldRoleAbAndValues[mag_Att].Value.ToString());
        GetGO(_tf_ability02 , "Text_evolution_number_02").SetText(_list_NewRoleAbAndValues[mag_Att].Value.ToString());
        GetGO(_tf_ability02 , "Text_evolution_number_02").SetActive(_bool_Lv_Ab_UpState);
        GetGO(_tf_ability02 , "Img_arraw_ability_02").SetActive(_bool_Lv_Ab_UpState);

        Transform _tf_ability03 = _ary_LayoutObj[(int)eTraining.phyOrMag_Attack].transform;
        GetGO(_tf_ability03, "Text_title_01").SetText(_list_OldRoleAbAndValues[phy_Def].Name);
        GetGO(_tf_ability03, "Text_origin_number_01").SetText(_list_OldRoleAbAndValues[phy_Def].Value.ToString());
        GetGO(_tf_ability03, "Text_evolution_number_01 (1)").SetText(_list_NewRoleAbAndValues[phy_Def].Value.ToString());
        GetGO(_tf_ability03, "Text_evolution_number_01 (1)").SetActive(_bool_Lv_Ab_UpState);
        GetGO(_tf_ability03, "Img_arraw_ability_01").SetActive(_bool_Lv_Ab_UpState);

        Transform _tf_ability04 = _ary_LayoutObj[(int)eTraining.magDefence].transform;
        GetGO(_tf_ability04 , "Text_title_02").SetText(_list_OldRoleAbAndValues[mag_Def].Name);
        GetGO(_tf_ability04 , "Text_origin_number_02").SetText(_list_OldRoleAbAndValues[mag_Def].Value.ToString());
        GetGO(_tf_ability04 , "Text_evolution_number_02").SetText(_list_NewRoleAbAndValues[mag_Def].Value.ToString());
        GetGO(_tf_ability04 , "Text_evolution_number_02").SetActive(_bool_Lv_Ab_UpState);
        GetGO(_tf_ability04 , "Img_arraw_ability_02").SetActive(_bool_Lv_Ab_UpState);

        GameObject _gObj = GetGO(_ary_LayoutObj[(int)eTraining.img_Bar_Bg].transform, "Img_Bar");
        // The bar starts at the old role's percentage and runs toward the new one across any
        // gained levels, as set up in CreateRunningBar.
        RuningBar _runingBar = CreateRunningBar(_gObj , iTrainingOver_NewRole , iOldTrainingRole);

        Text _expTxt = GetGO(_ary_LayoutObj[(int)eTraining.img_Bar_Bg].transform, "Text").GetComponent<Text>();

        GetGO(Congrats[(int)eCongrats.TrainFinishText].transform, "Text_Title_Exp").SetText(eGameText.UIPhrase.TrainingUI.traning_get);
        GetGO(Congrats[(int)eCongrats.TrainFinishText].transform, "Text_title_level").SetText(eGameText.UIPhrase.Global.colon, eGameText.UIPhrase.SpecialWord.level);
        GetGO(Congrats[(int)eCongrats.TrainFinishText].transform, "Text_title_ability").SetText(eGameText.UIPhrase.Global.colon, eGameText.UIPhrase.CharacterGrowth.sort_type_fighting);

        // Local state shared by the two bar callbacks. _nowLv counts up on each full bar, and
        // _expMax holds the span of the level being filled, starting from the old role's
        // ExpDivisor.
        int _nowLv = iOldTrainingRole.Level;
        int _roleQualification = iOldTrainingRole.GetQualification();
        var _exp = iOldTrainingRole.RoleExpWhitPercentage;
        int _expMax = _exp.ExpDivisor;

        _runingBar.OnEvent_FullFill(() => 
        {
            _nowLv++;
            // The new span is the difference between the values Logic.RoleLv_To_RoleExp returns
            // for _nowLv + 1 and for _nowLv, using the old role's qualification.
            _expMax = Logic.RoleLv_To_RoleExp(_nowLv + 1, _roleQualification) - Logic.RoleLv_To_RoleExp(_nowLv, _roleQualification);
        });

        _runingBar.OnEvent_PerEachUpdate((bool iIsLastUpdate) =>
        {
            // The final update shows the new role's own dividend and divisor, so the ending text
            // is right even when the bar was stopped early and some full-fill steps never ran.
            if (iIsLastUpdate)
            {
                var _newRole_ExpInfo = iTrainingOver_NewRole.RoleExpWhitPercentage;
                _expTxt.text = GetGameText(eGameText.UIPhrase.Global.fraction3, _newRole_ExpInfo.ExpDividend, _newRole_ExpInfo.ExpDivisor);
            }
            else
            {
                // The mid-run text scales the bar rate by the current span and floors it; for
                // example, span 200 and rate 0.43 show 86 / 200.
                _expTxt.text = GetGameText(eGameText.UIPhrase.Global.fraction3, Mathf.FloorToInt(_expMax * _runingBar.GetBarRate()), _expMax);
            }
        });
        _runingBar.StartRunningBar();

        // Tapping Bg only stops the animation, while LeaveBlackBG closes the view. AddComponent is
        // used here rather than GetorAddComponent.
        _ary_LayoutObj[(int)eTraining.Bg].AddComponent<BtnClickEvent>().OnBtnClickCall = _runingBar.StopRunningBar;

        //close from ESC or BG btn return
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = () => { iOnLeftAction(); OnEscKeyCalled(); };
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 

        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Animates a bar controller toward m_targetRate, which can exceed 1: each time the bar fills
    /// it wraps to 0, one whole bar is removed from the target, and the full-fill action runs. Each
    /// frame it reports to the update action, passing true on the final call, whether the bar ended
    /// normally or StopRunningBar was requested.
    /// </summary>
    public class RuningBar : MonoBehaviour
    {
        ImgBarContorller m_imgBar;
        /// <summary>
        /// Target measured in whole bars. The integer part is the number of full bars still to
        /// fill, and the fraction is where the last bar stops.
        /// </summary>
        public float m_targetRate = 0;
        /// <summary>
        /// Amount added to the bar rate on each frame.
        /// </summary>
        public float m_step = 0;
        /// <summary>
        /// Set by StopRunningBar and checked once per frame after the frame wait in RunBar.
        /// </summary>
        private bool m_stopRuningBar = false;
        /// <summary>
        /// Both actions are invoked in RunBar without null checks, so they must be set before
        /// StartRunningBar.
        /// </summary>
        private Action<bool> m_updateAction;
        private Action m_fullFillAction;

        void Awake()
        {
            // GetBarRate and SetWidthRate forward to the controller added here.
            m_imgBar = gameObject.AddComponent<ImgBarContorller>();
        }

        /// <summary>
        /// 開始進度條變動
        /// </summary>
        public void StartRunningBar()
        {
            // m_targetRate, m_step and both callbacks must already be set, because the coroutine
            // reads them from its first frame.
            StartCoroutine(RunBar());
        }

        /// <summary>
        /// 停止進度條變動
        /// </summary>
        public void StopRunningBar()
        {
            m_stopRuningBar = true;
        }

        /// <summary>
        /// 設定訂要多久變動一次
        /// </summary>
        /// <param name="iUpdateAction">訂閱要觸發的function , bool = 是否為最後限位</param>
        public void OnEvent_PerEachUpdate(Action<bool> iUpdateAction)
        {
            m_updateAction = iUpdateAction;
        }

        /// <summary>
        /// 設定訂閱要充滿要執行的動作
        /// </summary>
        /// <param name="iFullFillAction">訂閱要觸發的function</param>
        public void OnEvent_FullFill(Action iFullFillAction)
        {
            m_fullFillAction = iFullFillAction;
        }

        /// <summary>
        /// 取得目前比例
        /// </summary>
        public float GetBarRate()
        {
            return m_imgBar.GetRate();
        }

        /// <summary>
        /// 設定目前比例
        /// </summary>
        public void SetWidthRate(float iRate)
        {
            m_imgBar.SetWidthBy(iRate);
        }

        /// <summary>
        /// Trace from 0.4 toward a target of 2.25 with step 0.03: the bar climbs to 1, wraps to 0
        /// with target 1.25, fills again and wraps with target 0.25, then stops when it reaches
        /// 0.25 and sends the final update.
        /// </summary>
        IEnumerator RunBar()
        {
            while(true)
            {
                // The target check comes before the full check, so a last bar that reaches its
                // fraction ends without calling the full-fill action.
                if (GetBarRate() >= m_targetRate)
                {
                    m_updateAction(true);
                    yield break;
                }
                else if (GetBarRate() >= 1)
                {
                    // Wraps a full bar back to 0 and lowers the target by one whole bar, for
                    // example 2.25 to 1.25, then reports the level step.
                    SetWidthRate(0);
                    m_targetRate -= 1;
                    m_fullFillAction();
                }
                yield return null;
                // Ends the loop if the object was destroyed during the frame wait.
                if (!gameObject)
                {
                    yield break;
                }
                else if (m_stopRuningBar)
                {
                    // Jumps straight to the fractional part of the remaining target, so 1.25
                    // leaves the bar at 0.25. The full-fill action is not run for the skipped
                    // bars.
                    int _int_Exp = Mathf.FloorToInt(m_targetRate);
                    float _decimal_Exp = m_targetRate - _int_Exp;

                    SetWidthRate(_decimal_Exp);
                    m_updateAction(true);
                    yield break;
                }
                else
                {
                    SetWidthRate(GetBarRate() + m_step);
                    m_updateAction(false);
                }
            }
        }

    }

    /// <summary>
    /// Adds the bar with a step of 0.03 and starts it at the old percentage. The target is levels
    /// gained plus the new percentage: going from 0.4 at level 3 to 0.25 at level 5 gives 2 + 0.25
    /// = 2.25. The bar does not start here; the caller sets the callbacks first.
    /// </summary>
    private RuningBar CreateRunningBar(GameObject iBarGObj , RoleMain iTrainingOverRole , RoleMain iBeforeTrainingRole)
    {
        RuningBar _runingBar = iBarGObj.AddComponent<RuningBar>();
        _runingBar.m_step = 0.03f;
        _runingBar.SetWidthRate(iBeforeTrainingRole.RoleExpWhitPercentage.ExpPercentage);
        float _endExpValue = iTrainingOverRole.RoleExpWhitPercentage.ExpPercentage;
        int _change_Lv = iTrainingOverRole.Level - iBeforeTrainingRole.Level; 
        _runingBar.m_targetRate = _change_Lv + _endExpValue;

        return _runingBar;
    }

    //UI Mood refresh page
    public void SetMoodRefresh(Action AfterClickConfirm)
    {

        // Reuses the hero star-up panel with the star row hidden and fixed mood texts, and stores
        // the action for RefreshMoodClick.
        Congrats[(int)eCongrats.HeroStarUpTitle].SetActive(true);
        RoleArea[(int)eRoleArea.StarAll].SetActive(false);
        RoleArea[(int)eRoleArea.HeroStarUpText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.CharacterGrowth.hero_mood_refreshed);
        RoleArea[(int)eRoleArea.RoleAbilityValue].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.message_role_mood_gift);

        AfterMoodeClick = AfterClickConfirm;
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = RefreshMoodClick;
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1"; 
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    void RefreshMoodClick()
    {
        // Calls Loading(true, false), runs the stored action without a null check, then closes the
        // view through OnEscKeyCalled.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        AfterMoodeClick();
        OnEscKeyCalled();
    }

    /// <summary>
    /// Lists each ability the role gained from its last star and lights its stars. The callback is
    /// stored for OnRoleStarUpUIClose.
    /// </summary>
    public void SetRoleStarData(RoleMain iRole, Action iAfterClickConfirm)
    {
        mOnRoleStarUpUI_CloseCallBack = iAfterClickConfirm;

        Congrats[(int)eCongrats.HeroStarUpTitle].SetActive(true);
        RoleArea[(int)eRoleArea.HeroStarUpText].GetComponent<Text>().text = string.Format(GetGameText(eGameText.DialogSentence.message_role_something_up), GetGameText(eGameText.UIPhrase.SpecialWord.star));
		// Only six stars are used. Stars 7 to 10 are hidden, and for stars 1 to 6 the inner Star
		// child is lit when its index is below StarLv, so StarLv 4 lights indices 0 to 3.
		for (int i = (int)eStars.star7; i < (int)eStars.Max; ++i)
		{
			Stars[i].SetActive(false);
		}
			
        for (int i = (int)eStars.star1; i <= (int)eStars.star6; ++i)
		{
			GetGO(Stars[i].transform ,"Star").SetActive(i < iRole.StarLv);
		}

        // A clone with StarLv one lower stands for the role before the star-up, so
        // ReviewEnhanceData can compare it with iRole. The decrement is applied to the clone
        // rather than to iRole.
        RoleMain _previous_role = iRole.Clone();
        _previous_role.StarLv--;

        ReviewEnhanceData _review_enhabceData = new ReviewEnhanceData(_previous_role);
        _review_enhabceData.SetEnhanceRole(iRole);
        var _list_enhanceAbility = _review_enhabceData.GetList_CongratulateEnhance();

        StringBuilder _sb = new StringBuilder();
        for (int i = 0; i < _list_enhanceAbility.Count; ++i)
        {
            // Only abilities for which IsEnhance returns true add a line, each passing name and
            // Current, then name and Enhance, into hero_promote_format.
            if (_list_enhanceAbility[i].IsEnhance())
            {
                _sb.Append(string.Format(GetGameText(eGameText.UIPhrase.CharacterGrowth.hero_promote_format), _list_enhanceAbility[i].Name, _list_enhanceAbility[i].Current, _list_enhanceAbility[i].Name, _list_enhanceAbility[i].Enhance));
            }
        }

        RoleArea[(int)eRoleArea.RoleAbilityValue].GetComponent<Text>().text = _sb.ToString();

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = OnRoleStarUpUIClose;                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1";
        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    /// <summary>
    /// Turns on Train_together_text_all, which is not one of the Congrats roots, and adds one copy
    /// of the together_fate template per destiny under content_fate. The particle root is not
    /// switched on here. Its close handler plays the back sound, runs the optional action and
    /// destroys the view.
    /// </summary>
    public void SetNewDestiny(List<RoleDestiny> iListRoleDestiny , Action iAfterClickConfirm)
    {
        GetGO("Train_together_text_all").SetActive(true);
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = () => 
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            if (iAfterClickConfirm != null)
            {
                iAfterClickConfirm();
            }
            DesrtoyUIView_MySelf();
        };
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1";

        GameObject _fatePrefab   = GetGO("together_fate");
        GameObject _contentForFatePreafb   = GetGO("content_fate");

        int _index = 0;
        for (int i = 0; i < iListRoleDestiny.Count; i++)
        {
            // Each copy is activated and given an ElementGO_Fate that is set up with its destiny,
            // so the template can stay inactive.
            GameObject _instFatePrefab = GameObject.Instantiate(_fatePrefab);
            _instFatePrefab.SetActive(true);
            ElementGO_Fate _elementFate = _instFatePrefab.AddComponent<ElementGO_Fate>();
            _elementFate.OnSettingRoleDestiny(iListRoleDestiny[i]);

            Utility.AddChild(_instFatePrefab, _contentForFatePreafb);
            _index++;
        }

        // Content height is 135 per entry, with a minimum of 356.1. Two entries give 270, so 356.1
        // is used; three entries give 405.
        Vector2 _contentSize = _contentForFatePreafb.GetComponent<RectTransform>().sizeDelta;
        if(_index * 135 >  356.1f)
        {
            _contentSize.y = _index * 135;
        }
        else
        {
            _contentSize.y = 356.1f;
        }
        _contentForFatePreafb.GetComponent<RectTransform>().sizeDelta = _contentSize;
    }

    void OnRoleStarUpUIClose()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        if (mOnRoleStarUpUI_CloseCallBack != null)
        {
            mOnRoleStarUpUI_CloseCallBack();
        }
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// Shows the quality step and every stat of the quality-up role, and stores the callback for
    /// OnRoleQualityUpUIClose.
    /// </summary>
    public void SetRoleQualityData(RoleMain iRole, Action iAfterClickConfirm)
    {
        mOnRoleQualityUpUI_CloseCallBack = iAfterClickConfirm;
        Congrats[(int)eCongrats.HeroStarUpTitle].SetActive(true);
        RoleArea[(int)eRoleArea.StarAll].SetActive(false);

        string _title = string.Format(GetGameText(eGameText.DialogSentence.message_role_something_up), GetGameText(eGameText.UIPhrase.Global.quality));
		List<PropertyType> _list_previousRoleValue = iRole.GetRoleValueList();
		// Upgraded values come from the role found by qualityUpRoleSubID. The two lists are paired
		// by position, so the new list must be at least as long as the previous one.
		List<PropertyType> _list_newRoleValue = Singleton<RoleMainModule>.Ins.GetRoleByMainID(iRole.RoleDataSetting.qualityUpRoleSubID).GetRoleValueList(); 

        StringBuilder _stringBuilder = new StringBuilder();

        // A non-null result from GetNewSkill for the upgraded role appends the new-skill message
        // after a '#' separator, which is then passed through GetTextByNewLineSymbol with the rest
        // of the title.
        if(Singleton<RoleMainModule>.Ins.GetNewSkill(Singleton<RoleMainModule>.Ins.GetRoleByMainID(iRole.RoleDataSetting.qualityUpRoleSubID)) != null)
        {
            _title = _title + "#" + GetGameText(eGameText.DialogSentence.message_new_skill);
        }

        RoleArea[(int)eRoleArea.HeroStarUpText].GetComponent<Text>().text = Utility.GetTextByNewLineSymbol(_title);
        // The quality step is shown as quality + 1 to quality + 2, so quality 0 is shown as 1 to
        // 2.
        _stringBuilder.Append(string.Format(GetGameText(eGameText.DialogSentence.messsage_quality_up)+"#",iRole.RoleDataSetting.quality+1,iRole.RoleDataSetting.quality+2));

		for (int i = 0; i < _list_previousRoleValue.Count; ++i)
		{
			// Only stats whose upgraded value is above zero get a row.
			if (_list_newRoleValue[i].Value > 0)
			{
				_stringBuilder.Append(string.Format(GetGameText(eGameText.UIPhrase.CharacterGrowth.hero_promote_format), _list_previousRoleValue[i].Name, _list_previousRoleValue[i].Value, _list_newRoleValue[i].Name, _list_newRoleValue[i].Value));
			}
		}
        RoleArea[(int)eRoleArea.RoleAbilityValue].GetComponent<Text>().text = Utility.GetTextByNewLineSymbol(_stringBuilder.ToString());
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LeaveBlackBG")).OnBtnClickCall = OnRoleQualityUpUIClose;                       //close level up UI
        GetGO("LeaveBlackBG").GetComponent<BtnClickEvent>().InputID = "1";
        Congrats[(int)eCongrats.ShowParticle].SetActive(true);
    }

    void OnRoleQualityUpUIClose()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        if (mOnRoleQualityUpUI_CloseCallBack != null)
        {
            mOnRoleQualityUpUI_CloseCallBack();
        }
        DesrtoyUIView_MySelf();
    }
}
