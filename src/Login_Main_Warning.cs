/*
 * Shows a two-section warning screen. Awake fills each section's title and body from fixed game
 * strings, then turns the "black" object into a button. Clicking it runs onNextStepCallback and
 * then destroys this view. Start reports the view ready through UIInitEnd. A caller that needs the
 * next step must assign onNextStepCallback before the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Login_Main_Warning : MainUIBase
{
    /// <summary>
    /// Optional and assigned from outside; if it is still null when "black" is clicked, the view
    /// closes without running it.
    /// </summary>
    public System.Action onNextStepCallback;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
    }
    // Use this for initialization
    void Awake()
    {
        GameObject Title_1 = GetGO( GetGO( "Tittle_1" ).transform, "Tittle" );

        if( Title_1 != null )
        {
            ExtendFunction.SetText( Title_1, GameText_BeforeLoadSettings.warning_hight_charge_title1 );
        }

        GameObject Text_1 = GetGO( GetGO( "Tittle_1" ).transform, "Text" );

        if( Text_1 != null )
        {
            ExtendFunction.SetText( Text_1, GameText_BeforeLoadSettings.warning_hight_charge_text1 );
        }

        GameObject Title_2 = GetGO( GetGO( "Tittle_2" ).transform, "Tittle" );

        if( Title_2 != null )
        {
            ExtendFunction.SetText( Title_2, GameText_BeforeLoadSettings.warning_hight_charge_title2 );
        }

        GameObject Text_2 = GetGO( GetGO( "Tittle_2" ).transform, "Text" );

        if( Text_2 != null )
        {
            ExtendFunction.SetText( Text_2, GameText_BeforeLoadSettings.warning_hight_charge_text2 );
        }

        // Reuses the BtnClickEvent already on "black" or adds one. Either way the handler below is
        // attached to a component that exists.
        BtnClickEvent lastBTNClickEvent = GetGO("black").GetComponent<BtnClickEvent>();
		if( lastBTNClickEvent == null ) lastBTNClickEvent = GetGO("black").AddComponent<BtnClickEvent>();
		// Assignment replaces any earlier handler, so each click runs only this delegate.
		lastBTNClickEvent.OnBtnClickCall = delegate()
		{
            if( onNextStepCallback != null )
                onNextStepCallback(); 

            // Runs after the callback, so the callback can still use this view before it is torn
            // down.
            this.DesrtoyUIView_MySelf();
        };
    }

    // Use this for initialization
    void Start()
    {
        UIInitEnd();
    }
}
