/*
 * Plays a role's dialogue lines in turn. SetRole loads the role's dialogue list from settings, and
 * each Interaction call shows the next line's text, plays its action on the given 3D model, and
 * hides the panel after two seconds or when the voice clip ends. Interaction does nothing while no
 * list is loaded, so SetRole has to run first.
 */
using UnityEngine;
using UISpace;
using System.Collections.Generic;

public class InteractionWithRole : SubUIBase
{
    GameObject m_txt_content;
    AnimatorController m_roleInteractionCtrller;
    List<RoleDialogData> m_list_RoleDialog;
    RoleMain m_cacheRole;
    GameObject m_cacheRole3DModel;
    int m_playIdx, m_lastPlayIdx;
    public void SetRole(RoleMain iRole)
    {
        // Only a different role resets the play position and reloads the list; passing the same
        // role again keeps the position.
        if(m_cacheRole != iRole)
        {
            m_playIdx = 0;
            m_cacheRole = iRole;
            var roleDialogList = Singleton<SettingsModule>.Ins
                .GetSettingsList_ByKey<List<RoleDialogData>>(ExcelEnum.RoleDialogData.roleDialogId,
                m_cacheRole.RoleInfoID, false);
            m_list_RoleDialog = roleDialogList;
        }
        
    }

    public void Interaction(GameObject iRole3DModel)
    {
        if (!m_txt_content)
        {
            m_txt_content = GetGO("Text");
        }
        if (IsExistDialog())
        {
            // The animator controller is rebuilt only when the model changes. Its action array
            // holds each line's roleAction in order plus StandbyNormal at the end, so 3 lines give
            // 4 entries with StandbyNormal at index 3.
            if (m_cacheRole3DModel != iRole3DModel)
            {
                m_cacheRole3DModel = iRole3DModel;
                var iDataLength = m_list_RoleDialog.Count;
                var roleActionAryLen = iDataLength + 1;
                string[] ary_RoleDialogAction = new string[roleActionAryLen];
                for (byte j = 0; j < iDataLength; j++)
                {
                    ary_RoleDialogAction[j] = m_list_RoleDialog[j].roleAction;
                }
                ary_RoleDialogAction[iDataLength] = "StandbyNormal" ;
                var roleActionAnimator = iRole3DModel.GetComponent<Animator>();
                m_roleInteractionCtrller = new AnimatorController(roleActionAnimator, ary_RoleDialogAction);
                // When the action that finished is the one last started, the model cross-fades
                // back to the standby entry; the this check stops that once the component is
                // destroyed.
                m_roleInteractionCtrller.DoOverAction += (iState, iIdx) =>
                {
                    if (this && iIdx == m_lastPlayIdx)
                    {
                        roleActionAnimator.CrossFade(ary_RoleDialogAction[iDataLength], 0.1f);
                    }
                };
            }
            
            var oriRole =  m_cacheRole;
            // Wraps back to the first line after the last, so with 3 lines the indices run 0, 1,
            // 2, 0.
            if (m_playIdx == m_list_RoleDialog.Count)
            {
                m_playIdx = 0;
            }


            // Keeps the index being played before the increment, which the DoOverAction handler
            // compares against.
            m_lastPlayIdx = m_playIdx++;

            RoleDialogData _roleDialog;
            _roleDialog = m_list_RoleDialog[m_lastPlayIdx];

            // Drops any pending close from an earlier line so it cannot hide this new one early.
            CancelInvoke("CloseRoleInteractionDialogue");
            gameObject.SetActive(true);
            m_roleInteractionCtrller.PlayListOf(m_lastPlayIdx);

            ExtendFunction.SetText(m_txt_content, Utility.GetTextByNewLineSymbol(_roleDialog.roleDialogText));

            // A roleVoive equal to the settings' null marker means no voice, so the panel closes
            // after a fixed 2 seconds; otherwise it closes when the voice callback fires, and only
            // if this component still exists and the role is still the one captured in oriRole.
            if ( _roleDialog.roleVoive.Equals(RPS_Const.NullDataOnSetting.ToString())) {
                Invoke("CloseRoleInteractionDialogue", 2.0f);
            } else {
                Singleton<SoundModule>.Ins.PlayInteractiveVoice(_roleDialog.roleVoive, () => {
                    if( this && m_cacheRole == oriRole) {
                        CloseRoleInteractionDialogue();
                    }
                });
            }
        }
    }

    public bool IsExistDialog() 
    {
        return !(m_list_RoleDialog == null);
    }

    public void CloseRoleInteractionDialogue()
    {
        gameObject.SetActive(false);
    }
}
