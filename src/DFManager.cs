/*
 * Forwards UI button taps to the shared BrabevelModule.Instance, one public handler per button,
 * for opening the bind panel, logout, login status, user data, news popup and web support. The
 * three bind-status handlers query one provider each.
 */
using UnityEngine;

public class DFManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void OnTapButtonBind()
	{
		BrabevelModule.Instance.OpenBrabevelBindOptionPanel(null);
	}

	public void OnTapButtonLogout()
	{
		BrabevelModule.Instance.Logout();
	}

	public void OnTapButtonLoginStatus()
	{
		BrabevelModule.Instance.UserLoginStatus();
	}

	public void OnTapButtonBindBrabevelStatus()
	{
		// The provider is chosen by the string passed in. The result is only written to the log,
		// and the caller gets nothing back.
		bool IsBind = BrabevelModule.Instance.GetUserBindStatus("brabevel");
		Debug.Log("BIND BRABEVEL:: " + IsBind);
	}

	public void OnTapButtonBindFacebookStatus()
	{
		bool IsBind = BrabevelModule.Instance.GetUserBindStatus("facebook");
		Debug.Log("BIND FACEBOOK:: " + IsBind);
	}

	public void OnTapButtonBindGoogleStatus()
	{
		bool IsBind = BrabevelModule.Instance.GetUserBindStatus("google");
		Debug.Log("BIND GOOGLE:: " + IsBind);
	}

	public void OnTapButtonUserData()
	{
		BrabevelModule.Instance.UserData();
	}

	public void OnTapButtonNews()
	{
		BrabevelModule.Instance.OpenPopupNews();
	}

	public void OnTapButtonSupport()
	{
		BrabevelModule.Instance.OpenWebSupport();
	}
}
