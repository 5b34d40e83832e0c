/*
 * Looks up the AITextData row whose textNum equals TextNum. When its text is non-empty, it sends
 * that text to the UI as a ShowDialog battle event tagged with the holder. It finishes right after
 * sending, without waiting for the dialog, and a failed lookup only logs an error.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_A_ShowDialog : AI_BaseAction
{
    [HideInInspector]
    public eGameText.UIPhrase.AI ExcelEnumStr;
    private string mRealStr = string.Empty;
    public int TextNum = 0;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        if (mAI_StateManager != null)
        {
            // Any exception from the lookup or from reading .text is caught and treated as empty
            // text, so the check below logs the error and sends nothing.
            try
            {
                mRealStr = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AITextData>( ExcelEnum.AITextData.textNum , TextNum).text;
            }
            catch
            {
                mRealStr = string.Empty;
                Debug.LogError("找不到 KEY 請檢察 AITextData " + TextNum);
            }

            if (string.IsNullOrEmpty( mRealStr ))
            {
                Debug.LogError( "找不到該字串 : " + TextNum );
            }
            else
            {
                // The UI receives an object array in this order: event type, text, speaking actor.
                Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]{
                                                                         eBattleShowEventType.ShowDialog,
                                                                         mRealStr,
                                                                         mAI_StateManager.AI_Controller.AI_Holder
                                                                     });
            }

        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
