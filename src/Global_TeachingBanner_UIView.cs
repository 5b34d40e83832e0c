/*
 * Shows a fixed tutorial banner. Start wires the close button to the Escape path, fills four texts
 * and a talk-frame text from game-text keys, then calls UIInitEnd. Closing by button or Escape
 * plays the back sound before the self-destroy, while a direct close destroys the GameObject with
 * no sound.
 */
using ExcelEnum;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Global_TeachingBanner_UIView : MainUIBase
{
    public override void OnCreateUISend(params object[] iObject)
    {
        //不用更新資料
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
        //不會有任何訊息
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        //不用UpdateUI
    }

    // Use this for initialization
    void Start()
    {
        // The close button uses the Escape handler, so both play the same sound and close the same
        // way.
        GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;

        ExtendFunction.SetText(GetGO("Text1"), eGameText.UIPhrase.TeachingBanner.growup);
        ExtendFunction.SetText(GetGO("Text2"), eGameText.UIPhrase.TeachingBanner.fight_tip);
        ExtendFunction.SetText(GetGO("Text3"), eGameText.UIPhrase.TeachingBanner.stage_tip);
        ExtendFunction.SetText(GetGO("Text4"), eGameText.UIPhrase.TeachingBanner.pvp_tip);
        // The child named "Text" is looked up under Talk_frame rather than from the root.
        ExtendFunction.SetText(GetGO(GetGO("Talk_frame").transform, "Text"), eGameText.UIPhrase.TeachingBanner.tip);

        UIInitEnd();
    }
}
