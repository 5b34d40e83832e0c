/*
 * Holds a main screen whose setup, message and update hooks are empty; it only closes, via
 * DesrtoyUIView_MySelf on Esc or by destroying its GameObject directly.
 */
using UnityEngine;

public class WuDouReward_MainUI : MainUIBase 
{
	#region UIBaseVirtual
	public override void OnCreateUISend(params object[] iObject)
	{
	}

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
	{
	}

    public override void OnUIMessage(params object[] iObject)
	{
	}

    private void OnCloseSetting()
    {
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        GameObject.Destroy(this.gameObject);
    }
	#endregion

	#region UnityFunc
	private void Awake()
	{
	}

	private void Start()
	{
	}
	#endregion

	#region Click
	/// <summary>
	/// Plays the back sound and then takes the same path as the Esc key.
	/// </summary>
	void OnClick_Close()
	{
		PlaySE("02_ClickBack");
		this.OnEscKeyCalled();
	}
	#endregion
}
