/*
 * Shows a new-player daily login reward board with one slot per configured reward day, a preview
 * of the next reward, and a 3D character drawn through its own render camera. Start first caches
 * the text and slot objects and clamps the player's login day to the configured range. It then
 * requests one icon per day, and every request reports back through a shared counter; once all
 * days have reported, the view finishes initialising. Unless the view was opened with arguments,
 * the current day's slot is then highlighted after short delays and a reward popup follows two
 * seconds later. Closing plays a sound, dismisses the view, restores the home background and
 * destroys the render camera.
 */
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;
using System.Collections;
using System.Collections.Generic;
using System;
public class LoginReWardNewPlayer_Main_UIview : MainUIBase
{
	#region UIObject
	private GameObject m_btn;
	private GameObject[][] m_rewardObj;
	private GameObject[] m_showObj;
	private GameObject[] m_titleTextObj;
	/// <summary>
	/// Counts SetIcon callbacks; initialisation ends when it reaches the number of configured
	/// reward days.
	/// </summary>
	private int m_loadIconNum = 0;
	/// <summary>
	/// 1-based current login day after clamping in SetUIObject; code reads it as m_loginDays-1 to
	/// index the slot arrays.
	/// </summary>
	private int m_loginDays = 0;
	/// <summary>
	/// Zero unless OnCreateUISend received arguments; a nonzero value marks every reached day as
	/// claimed at once, including today, and skips the delayed highlight and the popup.
	/// </summary>
	private int isHomeBtnIn;

	public override void OnCreateUISend(params object[] iObject)
	{
		if(iObject.Length > 0){
			// Stores the argument count, so any argument at all switches to that mode; an empty
			// call leaves the field at zero.
			isHomeBtnIn = iObject.Length;
		}
	}
	
	public override void OnDirectlyCloseThisUI()
	{
		
	}
	
	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		OnUIDismiss( () => {
			DesrtoyUIView_MySelf();
		});
		// Runs right after requesting the dismissal, without waiting for it, so the home
		// background returns and the render camera with its 3D model is destroyed immediately.
		if(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null){
			Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
		}
		if(m_role3DCamera != null){
			Destroy(m_role3DCamera);
		}
	}

	public override void OnUIMessage(params object[] iObject)
	{
		
	}

	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
	{
		
	}
	
	#endregion
	#region init

	void Awake ()
	{
		// Cached in Awake so it already exists when SetUIObject in Start attaches the close
		// handler to it.
		m_btn 			= GetGO ("Close_Btn");
	}


	void Start ()
	{
		// The camera loads asynchronously, so the rest of setup does not wait for it; SetUIObject
		// must run before SetUIAction, which reads the arrays and the clamped day that SetUIObject
		// fills.
		Create3DModelCamera();
		SetUIObject ();
		SetUIAction ();
	}
	private GameObject m_role3DCamera;
	private GameObject m_role3DCameraRoot;
	private void Create3DModelCamera(){
		Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_CheckIn_7day", (GameObject iRTCameraGObj)=>{
			m_role3DCamera = iRTCameraGObj;
			// The character model loaded next is parented under this hero_root child, so
			// destroying the camera also removes the model.
			m_role3DCameraRoot = GetGO(m_role3DCamera.transform, "hero_root");
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(RPS_ProjectSettings.GetLoginRewardRoleAssetID, delegate(GameObject i3DModelObj) {
				Utility.AddChild(i3DModelObj, m_role3DCameraRoot);
			}, false);
		});
	}
	
	/// <summary>
	/// Child names looked up in each reward slot; their order must match eRewardContent, because
	/// slots are read by casting that enum to an index.
	/// </summary>
	private string[] str_rewardContent = new string[]
	{
		"Item_root",
		"select",
		"complete_animation",
		"Name_Text",
		"Text",
	};
	
	/// <summary>
	/// Child names of the preview object; their order must match eShowContent.
	/// </summary>
	private string[] str_showContent = new string[]
	{
		"2D_Item_root",
		"Text",
		"Name_Text",
	};
	
	/// <summary>
	/// Header text objects; their order must match eTitleTextContent.
	/// </summary>
	private string[] str_titleTextContent = new string[]
	{
		"Title_Text",
		"Content_Text",
		"Content_Text_1",
		"character_Text_1"
	};

	/// <summary>
	/// Reward configuration with one entry per day in list order; entry i drives the slot named
	/// Item_(i+1).
	/// </summary>
	private List<LoginReWardNewPlayerData> m_LoginReWardNewPlayerData = new List<LoginReWardNewPlayerData>();
	
	private void SetUIObject ()
	{
		m_titleTextObj = GetGOs(str_titleTextContent);
		// Each header line formats a highlighted lead-in through a colour template text, then
		// appends the plain remainder.
		string o = string.Format (GetGameText (eGameText.UIPhrase.TextColor.LightOrange),GetGameText (eGameText.UIPhrase.LoginReward.content_title_days));
		m_titleTextObj[(int)eTitleTextContent.title].GetComponent<Text>().text = o+GetGameText (eGameText.UIPhrase.LoginReward.content_title);
		string o1 =string.Format(GetGameText (eGameText.UIPhrase.TextColor.DeepOrange),GetGameText (eGameText.UIPhrase.LoginReward.content_threedays_title));
		m_titleTextObj[(int)eTitleTextContent.threeDays].GetComponent<Text>().text = o1+GetGameText (eGameText.UIPhrase.LoginReward.content_threedays);
		string o2 =string.Format(GetGameText (eGameText.UIPhrase.TextColor.DeepOrange),GetGameText (eGameText.UIPhrase.LoginReward.content_sevendays_title));
		m_titleTextObj[(int)eTitleTextContent.sevenDays].GetComponent<Text>().text = o2+GetGameText (eGameText.UIPhrase.LoginReward.content_sevendays);
		m_titleTextObj[(int)eTitleTextContent.roleText].GetComponent<Text>().text = GetGameText (eGameText.UIPhrase.LoginReward.content_role);
		GetGO("Tip_Text").GetComponent<Text>().text = GetGameText(eGameText.GuideSentence.reward_tip);
		m_LoginReWardNewPlayerData = Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>();
		m_loginDays = Singleton<PlayerModule>.Ins.loginDays;
		// Clamps the login day into 1..Count: with 7 configured days, a login count of 9 becomes 7
		// and a count of 0 becomes 1.
		if(m_loginDays>m_LoginReWardNewPlayerData.Count){
			m_loginDays = m_LoginReWardNewPlayerData.Count;
			if(m_loginDays == 0){
				m_loginDays = m_LoginReWardNewPlayerData.Count;
			}
		}else{
			if(m_loginDays<1){
				m_loginDays = 1;
			}
		}
		
		m_showObj = new GameObject[str_showContent.Length];
		for(int i = 0; i < m_showObj.Length; i++){
			// The preview widgets are looked up under the Item_tomorrow object.
			m_showObj[i] = GetGO(GetGO("Item_tomorrow").transform,str_showContent[i]);
		}
		m_rewardObj = new GameObject[m_LoginReWardNewPlayerData.Count][];
		for(int i = 0; i < m_rewardObj.Length; i++){
			// Slots are found by name as Item_1..Item_N, so the prefab needs one such child for
			// every configured day; both markers start hidden.
			m_rewardObj[i] = GetGOs(GetGO("Item_"+(i+1)).transform,str_rewardContent);
			m_rewardObj[i][(int)eRewardContent.select].SetActive(false);
			m_rewardObj[i][(int)eRewardContent.complete_animation].SetActive(false);
			m_rewardObj[i][(int)eRewardContent.day].GetComponent<Text>().text = m_LoginReWardNewPlayerData[i].dayStr;
		}
		// The close button and the background click both route to OnEscKeyCalled.
		m_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		m_btn.GetComponent<BtnClickEvent> ().InputID = "1";
		GetGO("BgToClose").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		GetGO("BgToClose").GetComponent<BtnClickEvent> ().InputID = "1";
	}
	private enum eTitleTextContent{
		title,
		threeDays,
		sevenDays,
		roleText
	}
	private enum eRewardContent{
		rewardIcon,
		select,
		complete_animation,
		name,
		day
	}
	private enum eShowContent{
		showIcon,
		text,
		name
	}
	private void SetUIAction(){
		SetShowIcon();
		for(int i = 0; i < m_rewardObj.Length; i++){
			for(int j = 0; j < m_loginDays; j++){
				// Days before the current one are marked at once; the current day is marked here
				// only in the arguments mode. For example, on day 3 with no arguments, slots 0 and
				// 1 are marked here, and slot 2 gets select after 0.1 s and complete_animation
				// after 1 s.
				if(isHomeBtnIn>0 || j != (m_loginDays-1)){
					m_rewardObj[j][(int)eRewardContent.select].SetActive(true);
					m_rewardObj[j][(int)eRewardContent.complete_animation].SetActive(true);
				}
			}
			// SetIcon reports once per day on every branch, so m_loadIconNum reaches Count only
			// after all days have answered, whether or not their data or icon loaded.
			SetIcon(m_LoginReWardNewPlayerData[i],i,m_rewardObj[i][(int)eRewardContent.rewardIcon],delegate(GetObjClass iGetObjClass,int iLoginDay) {
				SetGetObjClassInfo(iGetObjClass,iLoginDay);
				m_loadIconNum++;
				if(m_loadIconNum>=m_LoginReWardNewPlayerData.Count){
					UIInitEnd();
					if(isHomeBtnIn == 0){
						StartCoroutine(showObj(0.1f,delegate() {
							// The range checks keep the delayed callbacks from indexing outside
							// the slot array.
							if(m_loginDays-1>=0 && m_loginDays-1<m_rewardObj.Length){
								if(m_rewardObj[(m_loginDays-1)][(int)eRewardContent.select]!=null){
									m_rewardObj[(m_loginDays-1)][(int)eRewardContent.select].SetActive(true);
								}
							}
						}));
						StartCoroutine(showObj(1f,delegate() {
							if(m_loginDays-1>=0 && m_loginDays-1<m_rewardObj.Length){
								if(m_rewardObj[(m_loginDays-1)][(int)eRewardContent.complete_animation]!=null){
									m_rewardObj[(m_loginDays-1)][(int)eRewardContent.complete_animation].SetActive(true);
								}
							}
						}));
						// LoginDayGetObjClass was set by the SetGetObjClassInfo calls made so far,
						// including this one; it stays null if no day matched.
						OnShowView(LoginDayGetObjClass);
					}
				}
			});
		}
	}
	private GetObjClass LoginDayGetObjClass;
	/// <summary>
	/// Keeps the bundle reported for the current login day when its entry ID equals that day's
	/// configured reward. Only the first non-empty list is checked, in the order item, equip, gem,
	/// role, costume, and an empty bundle from a failed lookup never matches.
	/// </summary>
	private void SetGetObjClassInfo(GetObjClass iGetObjClass,int iLoginDay){
		if(iGetObjClass.itemList.Count != 0){
			foreach(ItemClass singleGetObjClass in iGetObjClass.itemList){
				if(singleGetObjClass.itemID == m_LoginReWardNewPlayerData[m_loginDays-1].reward && m_loginDays == iLoginDay){
					LoginDayGetObjClass = iGetObjClass;
				}
			}
		}else if(iGetObjClass.equipList.Count != 0){
			foreach(EquipClass singleGetObjClass in iGetObjClass.equipList){
				if(singleGetObjClass.equipID == m_LoginReWardNewPlayerData[m_loginDays-1].reward && m_loginDays == iLoginDay){
					LoginDayGetObjClass = iGetObjClass;
				}
			}
		}else if(iGetObjClass.gemList.Count != 0){
			foreach(GemClass singleGetObjClass in iGetObjClass.gemList){
				if(singleGetObjClass.gemID == m_LoginReWardNewPlayerData[m_loginDays-1].reward && m_loginDays == iLoginDay){
					LoginDayGetObjClass = iGetObjClass;
				}
			}
		}else if(iGetObjClass.roleList.Count != 0){
			foreach(RoleClass singleGetObjClass in iGetObjClass.roleList){
				if(singleGetObjClass.roleID == m_LoginReWardNewPlayerData[m_loginDays-1].reward && m_loginDays == iLoginDay){
					LoginDayGetObjClass = iGetObjClass;
				}
			}
		}else if(iGetObjClass.costumeList.Count != 0){
			foreach(CostumeClass singleGetObjClass in iGetObjClass.costumeList){
				if(singleGetObjClass.costumeID == m_LoginReWardNewPlayerData[m_loginDays-1].reward && m_loginDays == iLoginDay){
					LoginDayGetObjClass = iGetObjClass;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the reward popup for the given bundle two seconds later.
	/// </summary>
	private void OnShowView(GetObjClass iGetObjClass){
		StartCoroutine(showObj(2,delegate() {
			Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObjClass,GetGameText (eGameText.DialogSentence.message_loginreward),false,null,null,GlobalUIModule.eCongratutualType.CongratutualGet);
		}));
	}
	
	private int GetReWardID(){
		int iReWardID = 0;
		return iReWardID;
	}
	
	/// <summary>
	/// Waits iTime seconds, then invokes callBack; it runs as a coroutine on this component, so it
	/// stops if the component's object is destroyed first.
	/// </summary>
	private IEnumerator showObj(float iTime,Action callBack){
		yield return new WaitForSeconds(iTime);
		callBack();
	}
	
	/// <summary>
	/// Fills the preview from the current day's showItemID and amount, not from its reward field.
	/// The gem, role, and costume-without-data cases return early and leave the preview texts
	/// unchanged; an unknown ID still writes the description, with an empty name.
	/// </summary>
	private void SetShowIcon () {
		LoginReWardNewPlayerData m_CurrencyLoginReWardData = m_LoginReWardNewPlayerData[m_loginDays-1];
		int iReWardID  = m_CurrencyLoginReWardData.showItemID;
		string itemName = string.Empty;
		GameObject _iconRoot = m_showObj[(int)eShowContent.showIcon];
		if(ExtendFunction.IsItem(iReWardID)){
			Item iItem = new Item(iReWardID,m_CurrencyLoginReWardData.amount);
			itemName = iItem.ItemDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem,delegate(Item iLItem,ItemIcon iItemIcon) {
				Utility.AddChild(iItemIcon.gameObject,_iconRoot);
			});
		}else if(ExtendFunction.IsEquip(iReWardID)){
			// Equipment previews always use a count of 1.
			Equip iEquip = new Equip(iReWardID,1);
			itemName = iEquip.EquipDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquip,delegate(Equip iLEquip,EquipIcon iEquipIcon) {
				Utility.AddChild(iEquipIcon.gameObject,_iconRoot);
			});
		}else if(ExtendFunction.IsGem(iReWardID)){
			Debug.LogWarning("目前無寶珠資料");
			return;
		}else if(ExtendFunction.IsRoleMain(iReWardID)){
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			return;
		}else if(ExtendFunction.IsCostumes(iReWardID)){
			Costume iCostume = Singleton<CostumeModule>.Ins.GetCostume(iReWardID);
			if(iCostume.CostumesDataSetting == null){
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : "+iReWardID);
				return;
			}else{
				itemName = iCostume.CostumesDataSetting.name;
				Singleton<GlobalIconModule>.Ins.GetCostumeIcon(iCostume,delegate(Costume iLCostume,CostumeIcon iCostumeIcon) {
					Utility.AddChild(iCostumeIcon.gameObject,_iconRoot);
				});
			}
		}else{
			Debug.LogWarning("沒有對應此ID的資料 : "+iReWardID);
		}
		m_showObj[(int)eShowContent.text].GetComponent<Text>().text = m_CurrencyLoginReWardData.description;
		m_showObj[(int)eShowContent.name].GetComponent<Text>().text = itemName;
	}
	
	/// <summary>
	/// Builds a one-entry reward bundle for a day, loads its icon into iIconUI, and reports the
	/// bundle with the entry's dayID through iLoadIconCount. Missing data or an unsupported type
	/// reports an empty bundle, so the caller's counter still advances.
	/// </summary>
	private void SetIcon(LoginReWardNewPlayerData iLoginReWardNewPlayerData,int num,GameObject iIconUI,Action<GetObjClass,int> iLoadIconCount){
		int iReWardID  = iLoginReWardNewPlayerData.reward;
		string  itemName = string.Empty;
		GetObjClass m_GetObjClass = new GetObjClass();
		if(ExtendFunction.IsItem(iReWardID)){
			Item _data = new Item(iReWardID,iLoginReWardNewPlayerData.amount);
			if(_data.ItemDataSetting == null){
			Debug.LogWarning("Item=>沒有對應此ID的資料 : "+iReWardID);
				iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				return;
			}else{
				itemName = _data.ItemDataSetting.name;
				ItemClass m_ItemClass = new ItemClass();
				m_ItemClass.itemSid = 0;
				m_ItemClass.itemID = _data.itemID;
				m_ItemClass.itemAmount = _data.amount;
				m_GetObjClass.itemList.Add(m_ItemClass);
				Singleton<GlobalIconModule>.Ins.GetItemIcon(_data,delegate(Item iLItem,ItemIcon iItemIcon) {
					// The slot icon shows the configured amount.
					iItemIcon.SetNum(_data.amount);
					Utility.AddChild(iItemIcon.gameObject,iIconUI);
					iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				});
			}
		}else if(ExtendFunction.IsEquip(iReWardID)){
			Equip _data = new Equip(iReWardID,1);
			if(_data.EquipDataSetting == null){
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : "+iReWardID);
				iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				return;
			}else{
				itemName = _data.EquipDataSetting.name;
				EquipClass m_EquipClass = new EquipClass();
				m_EquipClass.equipSid = _data.numberSerialID;
				m_EquipClass.equipID = _data.equipID;
				m_EquipClass.equipLV =_data.equipLV;
				m_EquipClass.roleSid = -1;
				m_GetObjClass.equipList.Add(m_EquipClass);
				Singleton<GlobalIconModule>.Ins.GetEquipIcon(_data,delegate(Equip iLEquip,EquipIcon iEquipIcon) {
					Utility.AddChild(iEquipIcon.gameObject,iIconUI);
					iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				});
			}
		}else if(ExtendFunction.IsGem(iReWardID)){
			Debug.LogWarning("目前無寶珠資料");
			iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
			return;
		}else if(ExtendFunction.IsRoleMain(iReWardID)){
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
			return;
		}else if(ExtendFunction.IsCostumes(iReWardID)){
			Costume _data = Singleton<CostumeModule>.Ins.GetCostume(iReWardID);
			if(_data.CostumesDataSetting == null){
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : "+iReWardID);
				iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				return;
			}else{
				itemName = _data.CostumesDataSetting.name;
				CostumeClass m_CostumeClass = new CostumeClass();
				m_CostumeClass.costumeSid = _data.costumeSID;
				m_CostumeClass.costumeID = _data.costumeID;
				m_CostumeClass.roleSid = -1;
				m_GetObjClass.costumeList.Add(m_CostumeClass);
				Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_data,delegate(Costume iCostume,CostumeIcon iCostumeIcon) {
					Utility.AddChild(iCostumeIcon.gameObject,iIconUI);
					iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
				});
			}
		}else{
			iLoadIconCount(m_GetObjClass,iLoginReWardNewPlayerData.dayID);
			Debug.LogWarning("沒有對應此ID的資料 : "+iReWardID);
		}
		// Reached only by paths that did not return early, so slots whose lookup failed keep their
		// existing name text, while the unknown-ID case writes an empty name.
		m_rewardObj[num][(int)eRewardContent.name].GetComponent<Text>().text = itemName;
	}
	#endregion
}
