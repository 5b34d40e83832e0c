/*
 * Changes an actor's element to the RoleElementData row keyed by EleNum, and ends through
 * CallFinish on every path, whether or not the change was applied.
 */
using UnityEngine;
using System;

/// <summary>
/// 角色轉換屬性
/// </summary>
public class AI_A_ChangeEle : AI_BaseAction {

    /// <summary>
    /// 轉換的屬性編號對應表格
    /// </summary>
    public int EleNum = -1;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack) {
        base.DoAction(iAI_StateManager, iCallBack);

		if (EleNum > 0 && iAI_StateManager.AI_Controller.AI_Holder != null) {
			var element = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey 
											<RoleElementData>(ExcelEnum.RoleElementData.elementID, EleNum);
			// A missing table row finishes the action with no change.
			if (element == null) { CallFinish(); return; }

			// The copy happens only when the whole chain down to the current element setting
			// exists; otherwise the action finishes unchanged.
			if (iAI_StateManager.AI_Controller.AI_Holder.memberData != null
				&& iAI_StateManager.AI_Controller.AI_Holder.memberData.RoleMain != null
				&& iAI_StateManager.AI_Controller.AI_Holder.memberData.RoleMain.RoleDataSetting != null
				&& iAI_StateManager.AI_Controller.AI_Holder.memberData.RoleMain.RoleDataSetting.element != null) {
				//複寫角色最外層資料
                iAI_StateManager.AI_Controller.AI_Holder.memberData.CopyEleToMemeberData(element);
			}

			CallFinish();
		} else {
			CallFinish();
		}
    }

    public override void DoBreak() {
        base.DoBreak();
    }

}
