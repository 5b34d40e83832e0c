/*
 * Bridges Unity to Android Java code through JNI. Register and Unregister call static methods on a
 * Java wrapper class to get or drop a push registration id. GetGMail queries the Android
 * AccountManager for Google accounts. Each method opens its own Java class handle, so they share
 * no state.
 */
using UnityEngine;
using System;

public class GCM
{
    // Fully qualified Java class name
    private const string CLASS_NAME = "com.amazonaws.unity.AWSUnityGCMWrapper";
    
    public static string Register( params string[] senderId )
    {
        using (AndroidJavaClass pluginClass = new AndroidJavaClass(CLASS_NAME))
        {
            // Several sender ids are passed to Java as one comma-separated string: for example
            // ("a", "b") becomes "a,b", and with no arguments the string is empty.
            string arg_senderId = string.Join(",", senderId );
            string registrationId = pluginClass.CallStatic<string>("register" , arg_senderId );
            return registrationId;
        }
    }
    
    public static void Unregister()
    {
        // WORKAROUND as only Android supported for notification
        if (Application.platform != RuntimePlatform.Android) {				
            return;
        }
        
        using (AndroidJavaClass pluginClass = new AndroidJavaClass( CLASS_NAME ))
        {
            pluginClass.CallStatic( "unregister" );
        }
    }

	public static string GetGMail(){
		if (Application.platform == RuntimePlatform.Android) {
			// 取得Android 系統目前的使用者Gmail 信箱
			using (AndroidJavaClass  UnityPlayerCls =new 
				AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			
				AndroidJavaObject currentActivity = UnityPlayerCls.GetStatic<AndroidJavaObject> ("currentActivity");  
				AndroidJavaClass AccountManagerCls=new AndroidJavaClass ("android.accounts.AccountManager"); 
				AndroidJavaObject AccountManagerObj=AccountManagerCls.CallStatic<AndroidJavaObject>("get", currentActivity);  
				AndroidJavaObject accountsObj =AccountManagerObj.Call<AndroidJavaObject> ("getAccountsByType","com.google");   
				// The Java account array arrives as a raw JNI handle and is converted to a managed
				// array before indexing. With no accounts, or when not on Android, an empty string
				// is returned.
				AndroidJavaObject[] accountsAry =AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(accountsObj.GetRawObject());  
				if(accountsAry.Length>0){  
					return accountsAry[0].Get<String>("name");   
				}  
			}
		}
		return string.Empty;
	}


}
