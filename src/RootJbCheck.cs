/*
 * Asks an Android Java plugin class, through a static call, whether the device looks rooted. Any
 * exception from that call is logged and the result is false.
 */
using UnityEngine;

public class RootJbCheck
{
	
    public static bool check_maybe_root_jb()
    {
        return  check_maybe_root(  );
    }
	
	static bool check_maybe_jailbroken()
	{
		return false;	
	}

    static bool check_maybe_root()
    {
        try
        {
            AndroidJavaClass RootJbDetectInstance = new AndroidJavaClass("plugin.teldatia.com.rootdetect.detectJava");
            return RootJbDetectInstance.CallStatic<bool>("isDeviceRooted");
        }
        catch (System.Exception ex)
        {
            Debug.LogError("check_maybe_root_exception:"+ex.ToString());
            return false;
        }
    }

}
