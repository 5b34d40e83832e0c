/*
 * Test harness with two buttons: one runs the manager's Register flow with debug logging turned
 * on, the other calls GCM.Register directly with a second sender id and only logs the token.
 */
using UnityEngine;

public class testGCM : MonoBehaviour {

	[SerializeField]
	TeldatiaGCMManager gcmManager;

	// Use this for initialization
	void Start () {
		Debug.Log ("senderId:"+gcmManager.GoogleSenderId );
		gcmManager.IsDebug = true;
	}

	void OnGUI(){
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("Register Teldatia", GUILayout.Width (200), GUILayout.Height (80))) {
			gcmManager.Register ();
		}

		if(GUILayout.Button("Register Telralix",GUILayout.Width(200),GUILayout.Height(80))){
			string deviceToken = GCM.Register ("YOUR_SECOND_GOOGLE_SENDER_ID");
			Debug.Log ("deviceToken:"+deviceToken);
		}

		GUILayout.EndHorizontal ();
	}
}
