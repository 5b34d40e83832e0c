/*
 * Builds a role icon from a role info ID using the same two-load pattern as the item icon. The
 * picture asset ID is looked up from the role info data, and the frame asset is always
 * "Qualitybox_default". Both completions call CheckAllSubLoadReady_AndOutCallBack, which fires the
 * caller's callback once both ready flags are set. The picture completion is the method AddIconGo,
 * which reads its callback from a field instead of a closure. Awake hides only the check and
 * select markers.
 */
using UnityEngine;

public class RoleInfoIcon : IconBase {
	private GameObject m_iconPictureRoot;
	private GameObject m_QuilityBoxRoot;
	private int m_RoleInfoId;
	
	private bool m_iconReady=false;
	private bool m_QuilityReady=false;
	private System.Action<int,RoleInfoIcon> m_outCallBack=null;
	/// <summary>
	/// Holds the picture callback for AddIconGo. A later ChangeIconPicture call overwrites it.
	/// </summary>
	private System.Action m_ChangeIconPicture_Callback;
	
	private string m_last_IconAssetID=string.Empty;
	private string m_last_QualityAssetID=string.Empty;

	
	//物品類型顯示
	private enum eRoleMainControls{
		/// <summary>
		/// Lists only the controls that Awake hides.
		/// </summary>
		CheckStatus=0,
		select_Status
	}
	private void Awake() {
		m_iconPictureRoot=GetGO(this.transform,"icon_img_root");
		m_QuilityBoxRoot=GetGO(this.transform,"icon_Qualitybox_root");
		SetAllControls_Close_init();
	}
	//清空Self介面
	private void SetAllControls_Close_init() {
		foreach( eRoleMainControls tValue in System.Enum.GetValues(typeof(eRoleMainControls))){
			switch (tValue) {
			case eRoleMainControls.CheckStatus:
				GetGO("CheckStatus").gameObject.SetActive(false);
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
	private void CheckAllSubLoadReady_AndOutCallBack() {
		if (m_iconReady && m_QuilityReady && m_outCallBack!=null) {
			m_outCallBack(m_RoleInfoId,this);
		}
	}
	//回傳是否有吵完成，isActionSuc
	public void InitRoleInfoIcon(int iRoleInfoId,System.Action<int,RoleInfoIcon> iOutCallBack=null){
		m_outCallBack=iOutCallBack;
		m_RoleInfoId=iRoleInfoId;
		SetAllSubLoadStatusFalse();
		ChangeIconPicture(iRoleInfoId,()=>{CheckAllSubLoadReady_AndOutCallBack();});
		// Every role uses the same default frame asset.
		ChangeQualityBox("Qualitybox_default",()=>{CheckAllSubLoadReady_AndOutCallBack();});
	}
	
	//改變物件圖片
	private void ChangeIconPicture(int iRoleInfoId,System.Action iCallback) {
		m_ChangeIconPicture_Callback=iCallback;
		// The debug text gets the role ID and the literal "null" as its asset.
		CheckAndSet_IconDebugText(iRoleInfoId.ToString(),"null");
		string tAssetId=RPSUtility.Logic.GetRoleInfoData(iRoleInfoId).icon1_AssetId;

		//===Debug========
		m_last_IconAssetID=tAssetId;
		//====================
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(tAssetId,tAssetId,AddIconGo,false);
	}
	private void AddIconGo(GameObject iNewIconPicture,string iCustomStr) {
		// A picture from an older request, or one that arrives when the root is missing, is
		// destroyed instead of attached.
		if (m_iconPictureRoot!=null  && iCustomStr.ToLower()==m_last_IconAssetID.ToLower()) {//這樣就能修正產生圖片，結果要修改右的特效和圖片不是真正有換的問題
			Utility.AddChild_OnlyMe(iNewIconPicture,m_iconPictureRoot);
			// The ready flag is set only when a callback was stored. Unlike the item icon, no root
			// is activated here.
			if (m_ChangeIconPicture_Callback!=null) {
				m_iconReady=true;
				m_ChangeIconPicture_Callback();
			}
		}else{
			GameObject.Destroy(iNewIconPicture);
		}
	}
	
	private void ChangeQualityBox(string iQualityAssetID,System.Action iCallback) {
		if (iQualityAssetID=="-1") {
			Debug.LogError("要讀取的資源圖不存在");
		}
		m_last_QualityAssetID=iQualityAssetID;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iQualityAssetID,iQualityAssetID,(iQualityBoxGo,iCustomStr)=>{
			// This uses the same stale-result check as the picture load, here against
			// m_last_QualityAssetID.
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
	//——————————————————————是否打勾與斜線顯示
	public void SetCheckStatus(bool iShow) {
		GetGO("CheckStatus").SetActive(iShow);
	}
	public bool IsCheckStatus() {
		// Reports false whenever an ancestor is inactive.
		return GetGO("CheckStatus").activeInHierarchy;
	}
	public void SetSelectStatus(bool iShow) {
		GetGO("select_Status").SetActive(iShow);	
	}
	public bool IsSelectStatus() {
		return GetGO("select_Status").activeInHierarchy;
	}
	//——————————————————————

}
