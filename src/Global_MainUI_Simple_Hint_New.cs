/*
 * Shows a short message and hides the whole view after m_fadeOutTime seconds (2.1 by default). A
 * null or empty message still shows the panel but starts no timer, so the panel stays visible.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Global_MainUI_Simple_Hint_New : MainUIBase
{
    GameObject m_obj;
    Text m_txt_describe;

	float m_fadeOutTime = 2.1f;
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

	void Awake()
	{
        m_obj = GetGO("Tip_animation");
        m_txt_describe = GetGO("Text").GetComponent<Text>();
        m_obj.SetActive(false);
    }

    void Start()
    {
		UIInitEnd();
    }

	public void ShowText(string iMessage)
	{
        m_obj.SetActive(true);

        // The coroutine below deactivates this object, so a later call has to turn it back on
        // before the message can show.
        if (!gameObject.activeSelf)
			gameObject.SetActive(true);

        if (iMessage != null && iMessage != string.Empty)
        {
            m_txt_describe.text = iMessage;
            StartCoroutine(WaitFadeOutTime());
        }
    }

    IEnumerator WaitFadeOutTime()
    {
        yield return new WaitForSeconds(m_fadeOutTime);
        gameObject.SetActive(false);
        // Stops any other pending timer coroutines that are still running on this object.
        StopAllCoroutines();
    }
}
