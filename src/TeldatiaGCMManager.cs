/*
 * Single-instance component that gets a push token from GCM.Register and reports it to an HTTP
 * registration endpoint, together with the device identifier and the Android app id. Register
 * starts RegisterRoutine, which runs the upload coroutine nested inside it. The udid and
 * deviceToken properties are set only when both values are non-empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeldatiaGCMManager : MonoBehaviour {

	const string URL = "http://push-register.example/google_push_register.jsp?Account={0}&DeviceToken={1}&ServceID={2}";

	[SerializeField]
	string googleSenderId = "YOUR_GOOGLE_SENDER_ID";//工號專案Google Sender Id

	[SerializeField]
	int androidAppId = 447;

	[SerializeField]
	int iosAppId = 448;

	[SerializeField]
	int gameroomAppId = 999;

	public string GoogleSenderId{
		get{return googleSenderId;}
	}

	public static TeldatiaGCMManager Inst{
		get;
		private set;
	}

	public bool IsDebug{
		get;
		set;
	}

	public string udid{
		get;
		private set;
	}
	public string deviceToken{
		get;
		private set;
	}

	void Awake(){
		// The first instance to wake stays as Inst, and any later copy destroys its own
		// GameObject.
		if (Inst != null) {
			Destroy(gameObject);
			return;
		}
		Inst = this;
	}


	void Start () {
	}

	public void Register(){
		StartCoroutine (RegisterRoutine (googleSenderId));
	}

	IEnumerator RegisterTeldatiaPushToken(string udid, string deviceToken, int serviceId){
		if (string.IsNullOrEmpty (udid)) {
			yield break;
		}
		if(string.IsNullOrEmpty(deviceToken)){
			yield break;
		}
		// Fills Account, DeviceToken and ServceID in that order: for example ("abc", "xyz", 447)
		// gives ...Account=abc&DeviceToken=xyz&ServceID=447.
		string url = string.Format (URL, udid, deviceToken, serviceId);
		this.udid = udid;
		this.deviceToken = deviceToken;
		if (IsDebug) {
			Debug.Log ("url:" + url);
		}
		WWW www = new WWW (url);
		yield return www;
		if (IsDebug) {
			Debug.Log (www.text);
		}

	}

	IEnumerator RegisterRoutine(string senderId){
		string deviceToken = GCM.Register( senderId );
		string udid = SystemInfo.deviceUniqueIdentifier.ToString ();
		yield return StartCoroutine(RegisterTeldatiaPushToken (udid, deviceToken, androidAppId));
	}
}
