/*
 * Shows a player's picture and a default frame, each loaded asynchronously into its own cached
 * root, and reports completion through the caller's callback. InitPlayerIcon clears both ready
 * flags, then starts the picture load and the frame load. The picture comes from "default_pic",
 * the leader role's portrait or a Facebook picture, and AddIconGo, AddFbIconGo or a direct
 * mark-ready path sets its flag. Each load's result is kept only if its id still matches the last
 * one requested, so a slow, older load is destroyed instead of replacing a newer picture.
 */
using UnityEngine;
using com.teldatia.game.protobuf;

/// <summary>
/// Player icon showing a social-network picture or the team leader's portrait, plus a default
/// frame.
/// </summary>
public class PlayerIcon : IconBase {
	/// <summary>
	/// NONE gives the default picture; SOCIAL_PIC is honored only when both isShowSocialPic and the
	/// profile's isShowMySocialIcon are true.
	/// </summary>
	public enum ePlayerIconType{
		NONE=00,
		SOCIAL_PIC=01,//社群圖
		LEADER_ROLE_PIC=02,//隊長英雄圖
	}
	//角色帳號就不開試了吧
	public static bool isShowSocialPic=true;


	private GameObject m_iconPictureRoot;
	private GameObject m_QuilityBoxRoot;
	private IconClass m_IconClass;
	
	private bool m_iconReady=false;
	private bool m_QuilityReady=false;
	private System.Action<IconClass,PlayerIcon> m_outCallBack=null;
	/// <summary>
	/// Stored so the shared AddIconGo and AddFbIconGo handlers can report picture readiness.
	/// </summary>
	private System.Action m_ChangeIconPicture_Callback;
	
	/// <summary>
	/// Written before every picture request and compared case-insensitively in AddIconGo and
	/// AddFbIconGo. A loaded object whose id differs is destroyed and does not set m_iconReady.
	/// </summary>
	private string m_last_IconAssetID=string.Empty;
	private string m_last_QualityAssetID=string.Empty;

	
	//物品類型顯示
	private enum eRoleMainControls{
		AccountLv=0,
		CheckStatus,
		select_Status
	}
	/// <summary>
	/// Only the level badge and the two marks are hidden here; the picture and frame roots are
	/// never toggled by this class.
	/// </summary>
	private void Awake() {
		m_iconPictureRoot=GetGO(this.transform,"icon_img_root");
		m_QuilityBoxRoot=GetGO(this.transform,"icon_Qualitybox_root");
		SetAllControls_Close_init();
	}
	//清空Self介面
	private void SetAllControls_Close_init() {
		// Each enum value needs its own case; a value added without one only logs an error and
		// stays visible.
		foreach( eRoleMainControls tValue in System.Enum.GetValues(typeof(eRoleMainControls))){
			switch (tValue) {
			case eRoleMainControls.CheckStatus:
				GetGO("CheckStatus").gameObject.SetActive(false);
				break;
			case eRoleMainControls.AccountLv:
				GetGO("AccountLv").gameObject.SetActive(false);
				break;
			case eRoleMainControls.select_Status:
				GetGO("select_Status").gameObject.SetActive(false);
				break;
			default:
				Debug.LogError(tValue+"尚未定義關閉的實做方法");
				break;
			}
		}
	}
	private void SetAllSubLoadStatusFalse() {
		m_iconReady=false;
		m_QuilityReady=false;
	}
	/// <summary>
	/// Called from both the picture and frame paths; only the second of the two to set its flag
	/// fires m_outCallBack. A stale load sets no flag, so it never triggers this.
	/// </summary>
	private void CheckAllSubLoadReady_AndOutCallBack() {
		if (m_iconReady && m_QuilityReady && m_outCallBack!=null) {
			m_outCallBack(m_IconClass,this);
		}
	}
	/// <summary>
	/// Pass null or NONE to get the default picture; the outer callback then receives whatever
	/// iIconClass was given, including null.
	/// </summary>
	public void InitPlayerIcon(IconClass iIconClass,PlayerIcon.ePlayerIconType iePlayerIconType_First,System.Action<IconClass,PlayerIcon> iOutCallBack=null){
		m_outCallBack=iOutCallBack;
		m_IconClass=iIconClass;
		// Cleared before either load starts, so a reused icon cannot fire the callback from flags
		// left by an earlier profile.
		SetAllSubLoadStatusFalse();
		ChangeIconPicture(iIconClass,iePlayerIconType_First,()=>{CheckAllSubLoadReady_AndOutCallBack();});
		// The frame is always "Qualitybox_default", whatever the profile.
		ChangeQualityBox("Qualitybox_default",()=>{CheckAllSubLoadReady_AndOutCallBack();});
	}
	
	//改變物件圖片
	private void ChangeIconPicture(IconClass iIconClass,PlayerIcon.ePlayerIconType iePlayerIconType_First,System.Action iCallback) {
		// Stored before any branch, because the mark-ready paths call it directly and the
		// asynchronous handlers read it later.
		m_ChangeIconPicture_Callback=iCallback;

		// A null profile or NONE loads "default_pic" and returns early, and no level is shown.
		if (iIconClass==null || iePlayerIconType_First==ePlayerIconType.NONE) {
			m_last_IconAssetID="default_pic";
			CheckAndSet_IconDebugText("null","null");
			// The id doubles as the custom string, so AddIconGo sees "default_pic" and matches
			// m_last_IconAssetID.
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>("default_pic","default_pic",AddIconGo,false);
			return;
		}		

		// Social pictures need both the global switch and the player's own setting; otherwise the
		// leader portrait is forced.
		if (!isShowSocialPic || !iIconClass.isShowMySocialIcon) {
			iePlayerIconType_First = ePlayerIconType.LEADER_ROLE_PIC;
		}

		
		switch (iePlayerIconType_First) {
		case ePlayerIconType.LEADER_ROLE_PIC:
			if (iIconClass.leaderRole!=null) {
				LoadLeaderRolePic(iIconClass.leaderRole.roleID,iIconClass.accLV);
			}else{
				// A missing leader role skips the picture but still marks it ready, so the outer
				// callback can still fire.
				Debug.LogError("iIconClass 是 null");
				SetAccountLv(iIconClass.accLV);
				m_iconReady=true;
				m_ChangeIconPicture_Callback();
			}
			break;
		case ePlayerIconType.SOCIAL_PIC:
			switch (iIconClass.accType) {
			case (int)eAccountType.FaceBook:
				// A blank or whitespace-only id falls back to the leader portrait.
				if (iIconClass.socialOpenId.Trim()!=string.Empty) {
					// Rehides the level badge along with the marks, because the Facebook picture
					// carries no level display.
					this.SetAllControls_Close_init();//FB圖會顯示LV，因此關閉(FB等級等於成就等級)
					LoadFbPic(iIconClass.socialOpenId);
				}else{
					Debug.LogError("社群帳號是Facebook，Social id欄位卻沒有Fb id， accName："+iIconClass.accName);
					// These fallbacks handle a missing leaderRole like the
					// LEADER_ROLE_PIC branch.
					LoadLeaderRolePic_OrMarkReady(iIconClass);
				}
				break;
			default:
				LoadLeaderRolePic_OrMarkReady(iIconClass);
				break;
			}
			break;
		// Any other type value logs an error and loads the leader portrait.
		default:
			LoadLeaderRolePic(iIconClass.leaderRole.roleID,iIconClass.accLV);
			Debug.LogError("要顯示的IconClass，ePlayerIconType類型錯誤");
			break;
		}

	}
	
	
	/// <summary>
	/// Converts the role id to role data and then to an asset id, records it as the last requested
	/// id and passes it as the custom string for AddIconGo. The level badge is shown at once,
	/// before the picture arrives.
	/// </summary>
	private void LoadLeaderRolePic(int iRoleID,int iAccLv) {
		CheckAndSet_IconDebugText(iRoleID.ToString(),"null");
		RoleMainData tData=RPSUtility.Convert.ToRoleData(iRoleID);
		string tLeaderRoleAssetId=RPSUtility.Logic.RoleMainData_ToIconAssetId(tData);
		//===Debug========
		m_last_IconAssetID=tLeaderRoleAssetId;
		//====================
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(tLeaderRoleAssetId,tLeaderRoleAssetId,AddIconGo,false);
		
		SetAccountLv(iAccLv);
	}
	private void LoadLeaderRolePic_OrMarkReady(IconClass iIconClass) {
		if (iIconClass.leaderRole!=null) {
			LoadLeaderRolePic(iIconClass.leaderRole.roleID,iIconClass.accLV);
		}else{
			Debug.LogError("iIconClass.leaderRole 是 null");
			SetAccountLv(iIconClass.accLV);
			m_iconReady=true;
			m_ChangeIconPicture_Callback();
		}
	}
	/// <summary>
	/// The Facebook loader calls back with only a GameObject, which AddFbIconGo matches by its
	/// name.
	/// </summary>
	private void LoadFbPic(string iFbIdStr) {
		//===Debug========
		m_last_IconAssetID=iFbIdStr;
		//====================
		
		CheckAndSet_IconDebugText("fb:"+iFbIdStr,"null");
		TeldatiaFacebook_PORPG.instance.CreateFBPictureToGobj(iFbIdStr,AddFbIconGo);
	}
	/// <summary>
	/// Shared by the default-picture and leader-portrait loads; AddChild_OnlyMe attaches the new
	/// object under the picture root.
	/// </summary>
	private void AddIconGo(GameObject iNewIconPicture,string iCustomStr) {
		if (m_iconPictureRoot!=null  &&iCustomStr.ToLower()==m_last_IconAssetID.ToLower()) {//這樣就能修正產生圖片，結果要修改右的特效和圖片不是真正有換的問題
			Utility.AddChild_OnlyMe(iNewIconPicture,m_iconPictureRoot);
			if (m_ChangeIconPicture_Callback!=null) {
				m_iconReady=true;
				m_ChangeIconPicture_Callback();
			}
		}else{
			GameObject.Destroy(iNewIconPicture);
		}
	}
	private void AddFbIconGo(GameObject iNewIconPicture) {
		// The Facebook loader gives no custom id, so the object's name is matched against the
		// requested Facebook id.
		if (m_iconPictureRoot!=null  &&iNewIconPicture.name.ToLower()==m_last_IconAssetID.ToLower()) {//這樣就能修正產生圖片，結果要修改右的特效和圖片不是真正有換的問題
			Utility.AddChild_OnlyMe(iNewIconPicture,m_iconPictureRoot);
			if (m_ChangeIconPicture_Callback!=null) {
				m_iconReady=true;
				m_ChangeIconPicture_Callback();
			}
		}else{
			GameObject.Destroy(iNewIconPicture);
		}
	}
	
	/// <summary>
	/// Applies the highlight material before attaching, and sets m_QuilityReady only when a
	/// callback was given.
	/// </summary>
	private void ChangeQualityBox(string iQualityAssetID,System.Action iCallback) {
		if (iQualityAssetID=="-1") {
			Debug.LogError("要讀取的資源圖不存在");
		}
		m_last_QualityAssetID=iQualityAssetID;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iQualityAssetID,iQualityAssetID,(iQualityBoxGo,iCustomStr)=>{
			if (m_QuilityBoxRoot!=null && iCustomStr.ToLower()==m_last_QualityAssetID.ToLower()) {
				
				SetHighligtMaterial(iQualityBoxGo);
				Utility.AddChild_OnlyMe(iQualityBoxGo,m_QuilityBoxRoot);	
				if (iCallback!=null) {
					m_QuilityReady=true;
					iCallback();
				}
			}else{
				GameObject.Destroy(iQualityBoxGo);
			}
		},false);
	}
	/// <summary>
	/// For example, an account level of 12 shows "Lv" in TitleLv_Text and "12" in Lv_Text.
	/// </summary>
	private void SetAccountLv(int iAccountLv) {
		GetGO("AccountLv").SetActive(true);
		GetGO("TitleLv_Text").GetComponent<UnityEngine.UI.Text>().text="Lv";
		GetGO("Lv_Text").GetComponent<UnityEngine.UI.Text>().text=iAccountLv.ToString();
	}
	//——————————————————————是否打勾與斜線顯示
	public void SetCheckStatus(bool iShow) {
		GetGO("CheckStatus").SetActive(iShow);
	}
	public bool IsCheckStatus() {
		return GetGO("CheckStatus").activeInHierarchy;
	}
	public void SetSelectStatus(bool iShow) {
		GetGO("select_Status").SetActive(iShow);	
	}
	public bool IsSelectStatus() {
		return GetGO("select_Status").activeInHierarchy;
	}
	//——————————————————————
	public IconClass GetIconClassData() {
		// Returns the profile passed to the last InitPlayerIcon call, which may be null.
		return m_IconClass;
	}
}
