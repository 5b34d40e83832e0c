/*
 * Builds an item icon card from an Item. Awake caches the picture and quality-frame roots and
 * hides the enum-listed controls. InitItemIcon then resets the load flags, starts two asynchronous
 * prefab loads (the icon picture and the quality frame) and sets the skill, exceed and type badges
 * straight away. Each load that finishes sets its ready flag and runs
 * CheckAllSubLoadReady_AndOutCallBack, so the caller's callback fires once both flags are true.
 * The m_last_* asset IDs record the newest request, so a late result from an older request is
 * destroyed instead of attached.
 */
using UnityEngine;

public class ItemIcon : IconBase {
	private GameObject m_iconPictureRoot;
	private GameObject m_QuilityBoxRoot;
	private Item m_Item;
	
	/// <summary>
	/// Ready flags for the picture and frame loads. InitItemIcon clears them, and each load's
	/// completion sets its own flag.
	/// </summary>
	private bool m_iconReady=false;
	private bool m_QuilityReady=false;
	/// <summary>
	/// Caller's completion callback, invoked with the item and this icon once both loads are ready.
	/// </summary>
	private System.Action<Item,ItemIcon> m_outCallBack=null;
	
	/// <summary>
	/// Asset IDs of the newest picture and frame requests, compared case-insensitively when a load
	/// completes.
	/// </summary>
	private string m_last_IconAssetID=string.Empty;
	private string m_last_QualityAssetID=string.Empty;

	//是否使用只有Bg的圖卡，當物品數量為0
	public bool IsUseGrayBg_WhenNumIsZero=false;
	//是否開啟文字上的紅字，當物品數量為0
	public bool IsSpecialTextColor_WhenNumIsZero=false;
	
	//物品類型顯示
	private enum eEquipControls{
		icon_img_root=0,
		icon_Qualitybox_root,
		chip,
		mix
		,CheckStatus
		,ItemNum
		,select_Status
		,zero_Bg
		,Dark
	}
	private void Awake() {
		m_iconPictureRoot=GetGO(this.transform,"icon_img_root");
		m_QuilityBoxRoot=GetGO(this.transform,"icon_Qualitybox_root");
		SetAllControls_Close();
	}
	//清空Self介面
	private void SetAllControls_Close() {
		// Each enum name matches a child object name. The default branch logs an error for any
		// enum value that has no case here. Dark is hidden through SetDarkState.
		foreach( eEquipControls tValue in System.Enum.GetValues(typeof(eEquipControls))){
			switch (tValue) {
			case eEquipControls.icon_img_root:
				GetGO("icon_img_root").gameObject.SetActive(false);
				break;
			case eEquipControls.icon_Qualitybox_root:
				GetGO("icon_Qualitybox_root").gameObject.SetActive(false);
				break;
			case eEquipControls.chip:
				GetGO("chip").gameObject.SetActive(false);
				break;
			case eEquipControls.mix:
				GetGO("mix").gameObject.SetActive(false);
				break;

			case eEquipControls.CheckStatus:
				GetGO("CheckStatus").gameObject.SetActive(false);
				break;
			case eEquipControls.ItemNum:
				GetGO("ItemNum").gameObject.SetActive(false);
				break;
			case eEquipControls.select_Status:
				GetGO("select_Status").gameObject.SetActive(false);
				break;
			case eEquipControls.zero_Bg:
				GetGO("zero_Bg").gameObject.SetActive(false);
				break;
			case eEquipControls.Dark:
				SetDarkState(false);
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
		// The callback runs only when both flags are true, so the first load to finish does
		// nothing here and the second one reports.
		if (m_iconReady && m_QuilityReady && m_outCallBack!=null) {
			m_outCallBack(m_Item,this);
		}
	}
	//回傳是否有吵完成，isActionSuc
	public void InitItemIcon(Item iItem,System.Action<Item,ItemIcon> iOutCallBack=null){
		// This only logs and does not return, so the member accesses below still run on a null
		// item.
		if (iItem==null) {
			Debug.LogError("英雄角色元件，Init傳入資料是Null");
		}
		// Init resets both zero-count flags, so callers must set them after InitItemIcon and
		// before calling SetNum.
		IsUseGrayBg_WhenNumIsZero=false;
		IsSpecialTextColor_WhenNumIsZero=false;
		m_outCallBack=iOutCallBack;
		m_Item=iItem;
		// The flags are cleared before the loads start, so a ready flag left over from an earlier
		// Init cannot satisfy the check.
		SetAllSubLoadStatusFalse();
		CheckAndSet_IconDebugText(iItem.itemID.ToString(),iItem.ItemDataSetting.iconAssetID);
		ChangeIconPicture(iItem.ItemDataSetting.iconAssetID,()=>{CheckAllSubLoadReady_AndOutCallBack();});
		SetPasiveIcon(iItem.ItemDataSetting.itemID);
		SetExceedIcon();
		// The frame asset ID comes from the item's quality, cast to eQualityTypeData.
		string tItemQualityAssetID=RPSUtility.Logic.GetGeneralFrameAssetID((eQualityTypeData)iItem.ItemDataSetting.GetQuality());		
		ChangeQualityBox(tItemQualityAssetID,()=>{CheckAllSubLoadReady_AndOutCallBack();});
		SetItemType((eItemUseType)iItem.ItemDataSetting.useType);

		//長按提示
		Global_MainUI_LongPress_Tip iGo_Global_MainUI_LongPress_Tip=this.gameObject.GetorAddComponent<Global_MainUI_LongPress_Tip>();
		iGo_Global_MainUI_LongPress_Tip.SetData(iItem.itemID,iItem.serialID,null,null);
	}
	private void SetPasiveIcon(int iItemId) {
		EquipData tEquipData=RPSUtility.Convert.ToEquipData(m_Item);
		// The skill badge shows only when the item converts to EquipData and that data has an
		// equipSkill.
		bool isActive=tEquipData!=null && tEquipData.equipSkill!=null;
		GetGO("icon_Qualitybox_Skill").SetActive(isActive);	
	}
	private void SetExceedIcon(){
		EquipData tEquipData=RPSUtility.Convert.ToEquipData(m_Item);

		// && binds tighter than ||, so this reads (equipment exists and IsExceed) or the setting
		// marks an exceed material. The second part is evaluated even when the item is not
		// equipment.
		bool isActive=tEquipData!=null && tEquipData.IsExceed() ||
					  m_Item.ItemDataSetting.IsMaterial_ExceedEq();
		
		GetGO("icon_Second").SetActive(isActive);	
	}
	//顯示物品類型
	private void SetItemType(eItemUseType itemUseType) {
		// composebooks shows the mix badge, pieces and rolePieces show the chip badge, and every
		// other type hides both.
		switch (itemUseType) {
		case eItemUseType.composebooks:
			GetGO("chip").gameObject.SetActive(false);
			GetGO("mix").gameObject.SetActive(true);
			break;
			
		case eItemUseType.pieces:
		case eItemUseType.rolePieces:
			GetGO("chip").gameObject.SetActive(true);
			GetGO("mix").gameObject.SetActive(false);
			break;
			
		default :
			GetGO("chip").gameObject.SetActive(false);
			GetGO("mix").gameObject.SetActive(false);
			break;
			
		}
		
	}
	
	//改變物件圖片
	private void ChangeIconPicture(string iIconAssetID,System.Action iCallback) {
		// A "-1" ID is only logged; the load is still requested with it.
		if (iIconAssetID=="-1") {
			Debug.LogError("要讀取的資源圖不存在");
		}
		//===Debug========
		m_last_IconAssetID=iIconAssetID;
		//====================
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iIconAssetID,iIconAssetID,(iNewIconPicture,iCustomStr)=>{
			// If request A is followed by request B and A finishes last, A's ID no longer matches
			// m_last_IconAssetID, so A's object is destroyed. A result is also destroyed when the
			// root is missing.
			if (m_iconPictureRoot!=null  &&iCustomStr.ToLower()==m_last_IconAssetID.ToLower()) {//這樣就能修正產生圖片，結果要修改右的特效和圖片不是真正有換的問題
				Utility.AddChild_OnlyMe(iNewIconPicture,m_iconPictureRoot);
				// The root is shown and the ready flag set only when a callback was supplied.
				// InitItemIcon always supplies one.
				if (iCallback!=null) {
					GetGO("icon_img_root").gameObject.SetActive(true);
					m_iconReady=true;
					iCallback();
				}
			}else{
				GameObject.Destroy(iNewIconPicture);
			}
		},false);
	}
	private void ChangeQualityBox(string iQualityAssetID,System.Action iCallback) {
		if (iQualityAssetID=="-1") {
			Debug.LogError("要讀取的資源圖不存在");
		}
		m_last_QualityAssetID=iQualityAssetID;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iQualityAssetID,iQualityAssetID,(iQualityBoxGo,iCustomStr)=>{
			if (m_QuilityBoxRoot!=null && iCustomStr.ToLower()==m_last_QualityAssetID.ToLower()) {

				// The highlight material is applied to the frame before it is parented under the
				// root.
				SetHighligtMaterial(iQualityBoxGo);
				Utility.AddChild_OnlyMe(iQualityBoxGo,m_QuilityBoxRoot);	
				if (iCallback!=null) {
					GetGO("icon_Qualitybox_root").gameObject.SetActive(true);
					m_QuilityReady=true;
					iCallback();
				}
			}else{
				GameObject.Destroy(iQualityBoxGo);
			}
		},false);
	}
	
	//關閉所有數字欄
	private void CloseAllNum(){
		GetGO("chip_Text_Enough").gameObject.SetActive(false);
		GetGO("chip_Text_NotEnough").gameObject.SetActive(false);
		GetGO("chip_Text_MonthorNum").gameObject.SetActive(false);
		GetGO("chip_Text_NormalNum").gameObject.SetActive(false);
	}
	//設定數量單顆數字
	public void SetNum(int iOwnedNum) {
		// CloseAllNum runs first in every SetNum variant so only the texts chosen below stay
		// visible.
		CloseAllNum();
		GetGO("ItemNum").gameObject.SetActive(true);

		// With a count of 0 and IsSpecialTextColor_WhenNumIsZero set, NotEnough shows "x0". With
		// the flag unset, NormalNum shows "x0". Negative counts take the same path as 0.
		if (   iOwnedNum<=0
			&& IsSpecialTextColor_WhenNumIsZero ) {
			GetGO("chip_Text_NotEnough").gameObject.SetActive(true);
			GetGO("chip_Text_NotEnough").GetComponent<UnityEngine.UI.Text>().text="x"+iOwnedNum.ToString();
		}else{
			GetGO("chip_Text_NormalNum").gameObject.SetActive(true);
			GetGO("chip_Text_NormalNum").GetComponent<UnityEngine.UI.Text>().text="x"+iOwnedNum.ToString();
		}
		
		// zero_Bg is hidden explicitly in the other case, so a reused icon does not keep the gray
		// background from an earlier zero count.
		if (iOwnedNum<=0 && IsUseGrayBg_WhenNumIsZero) {
			GetGO("zero_Bg").SetActive(true);
		}else{
			GetGO("zero_Bg").SetActive(false);
		}
		
	}
	//設定數量 格式 3/5 非背包數量 =>自訂顯示數量，目前適用物品右方資訊
	public void SetNum_need(int iOwnedNum,int iNeedNum) {
		CloseAllNum();
		GetGO("ItemNum").gameObject.SetActive(true);
		// Negative values are only logged and are still displayed.
		if(iOwnedNum<0)
		{
			Debug.LogError("物品擁有量錯誤："+iOwnedNum);
		}
		if(iNeedNum<0)
		{
			Debug.LogError("物品需求量錯誤："+iNeedNum);
		}
		
		GameObject tGo=null;
		// With 3 owned and 5 needed, NotEnough shows "3" and MonthorNum shows "/5". With 5 owned
		// and 5 needed, the Enough text is used.
		if (iOwnedNum>=iNeedNum) {
			tGo=GetGO("chip_Text_Enough");
		}else{
			tGo=GetGO("chip_Text_NotEnough");
		}
		tGo.SetActive(true);	
		tGo.GetComponent<UnityEngine.UI.Text>().text=iOwnedNum.ToString();
		
		GetGO("chip_Text_MonthorNum").SetActive(true);
		GetGO("chip_Text_MonthorNum").GetComponent<UnityEngine.UI.Text>().text="/"+iNeedNum.ToString();
	}
	//設定數量 格式 3/5  目前適用TeamSelect，iUseNum使用量、剩餘量
	public void SetNum_use(int iUseNum,int iOwnedNum) {
		
		CloseAllNum();
		GetGO("ItemNum").gameObject.SetActive(true);
		if(iOwnedNum<0)
		{
			Debug.LogError("物品擁有量錯誤："+iOwnedNum);
		}
		if(iUseNum<0)
		{
			Debug.LogError("物品使用量錯誤："+iUseNum);
		}
		// A use count above the owned count is only logged. The use count is always shown with the
		// Enough text.
		if(iUseNum>iOwnedNum)
		{
			Debug.LogError("物品使用量 > 擁有量："+string.Format("{0}/{1}",iUseNum,iOwnedNum));
		}
		
		GameObject tGo=GetGO("chip_Text_Enough");
		tGo.SetActive(true);	
		tGo.GetComponent<UnityEngine.UI.Text>().text=iUseNum.ToString();
		
		GetGO("chip_Text_MonthorNum").SetActive(true);
		GetGO("chip_Text_MonthorNum").GetComponent<UnityEngine.UI.Text>().text="/"+iOwnedNum.ToString();
	}
	//是否打勾與斜線顯示
	public void SetCheckStatus(bool iShow) {
		GetGO("CheckStatus").SetActive(iShow);
	}
	public bool IsCheckStatus() {
		// activeInHierarchy returns false whenever an ancestor is inactive, even if CheckStatus
		// itself is active.
		return GetGO("CheckStatus").activeInHierarchy;
	}
	public void SetSelectStatus(bool iShow) {
		GetGO("select_Status").SetActive(iShow);	
	}
	public void Set_FateStatus(bool iShow) {
		GetGO("LineStatus").SetActive(iShow);	
	}

	public bool IsSelectStatus() {
		return GetGO("select_Status").activeInHierarchy;
	}
	//取得物品Master Id
	public int GetItemID() {
		// Requires InitItemIcon to have set m_Item first.
		return m_Item.itemID;
	}

	public void SetHighlightPartical() {
		//高亮效果
		string particleName=string.Empty;
		// Gold is checked first and wins. Any other quality whose numeric value is at least Purple
		// gets the purple particle, and lower qualities get none.
		if (m_Item.eQuality == eQualityTypeData.Gold) {
			particleName="Particle_Gold";
		}else if((int)m_Item.eQuality >= (int)eQualityTypeData.Purple){
			particleName="Particle_Purple";
		}
		if (!string.IsNullOrEmpty(particleName)) {
			// Clones a hidden template child named after the particle and parents the copy under
			// the frame root. Each call adds another copy.
			GameObject item_particle=GameObject.Instantiate(GetGO(particleName));
			item_particle.SetActive(true);
			Utility.AddChild(item_particle,m_QuilityBoxRoot,false);
		}
	}
	//設定是否為暗畫面
	public void SetDarkState(bool iIsDark) {
		GetGO("Dark").SetActive(iIsDark);
	}
}
