/*
 * Shows a closable dialog whose text reports two diamond counts. Start finds the text and close
 * button and wires the button to the Esc handler, which plays the back sound and destroys the
 * view. SetContentText needs the text found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_DiamondInfo_UIView : MainUIBase 
{
    GameObject m_contentText;
    GameObject m_exitBtn;
    //--------------------------------------------------------------------------------

	public override void OnCreateUISend(params object[] iObject)
	{
		
	}
	//--------------------------------------------------------------------------------

	public override void OnDirectlyCloseThisUI()
	{
        // Closes without the back sound that OnEscKeyCalled plays.
        Destroy(this.gameObject);
	}

	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule> .Ins.PlaySE("02_ClickBack");
		DesrtoyUIView_MySelf();
	}

	public override void OnUIMessage(params object[] iObject)
	{

	}

	public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
	{

	}
    void Start()
    {
        m_contentText = GetGO("Text");
        m_exitBtn = GetGO("Btn_Close");
        m_exitBtn.AddComponent<BtnClickEvent>().OnBtnClickCall += OnEscKeyCalled;

        // Called only after the button is wired.
        UIInitEnd();
    }

    public void SetContentText(int iPadDiamond, int iFreeDiamond)
    {
        // The first format argument is the paid count and the second the free count; this fails if
        // Start has not yet set m_contentText.
        string content = string.Format(GetGameText(eGameText.DialogSentence.message_diamond_info), iPadDiamond, iFreeDiamond);
        m_contentText.SetText(content);
    }
}
