// Stand-in for the Prime31 Etcetera plugin for Android (EtceteraAndroid, EtceteraAndroidManager): there is no
// Android runtime permission system on this host, so every permission counts as held and every request as granted.
using System;

namespace Prime31
{
    public class EtceteraAndroid
    {
        public static bool checkSelfPermission(string permission)
        {
            return true;
        }

        public static bool shouldShowRequestPermissionRationale(string permission)
        {
            return false;
        }

        /// <summary>Answers at once through EtceteraAndroidManager.onRequestPermissionsResultEvent, all granted.</summary>
        public static void requestPermissions(string[] permissions, int requestCode)
        {
            bool[] granted = new bool[permissions.Length];
            for (int i = 0; i < granted.Length; i++) granted[i] = true;
            EtceteraAndroidManager.RaisePermissionsResult(new EtceteraAndroidManager.PermissionsResult
            {
                requestCode = requestCode,
                permissions = permissions,
                grantResults = granted,
            });
        }

        /// <summary>No notifications are scheduled here, so there is nothing to cancel.</summary>
        public static void cancelAllNotifications()
        {
        }
    }

    public class EtceteraAndroidManager : AbstractManager
    {
        public class PermissionsResult
        {
            public int requestCode;
            public string[] permissions;
            public bool[] grantResults;
        }

        public static event Action<PermissionsResult> onRequestPermissionsResultEvent;

        internal static void RaisePermissionsResult(PermissionsResult result)
        {
            if (onRequestPermissionsResultEvent != null)
                onRequestPermissionsResultEvent(result);
        }
    }
}
