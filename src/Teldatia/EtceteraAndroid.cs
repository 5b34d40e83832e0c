/*
 * Sends local-notification requests to an Android Java plugin. A configuration is finished by
 * build, serialised with JsonUtility and passed to the plugin's static scheduleNotification, whose
 * int result serves as the id later passed to cancelNotification. Off Android every call returns
 * at once, and scheduling returns -1.
 */
using System;
namespace Teldatia
{
    public class EtceteraAndroid
    {
        public class AndroidNotificationConfiguration
        {
            public long secondsFromNow;
            public string text = string.Empty;
            /// <summary>
            /// -1 means no code has been assigned yet, and build replaces it.
            /// </summary>
            public int requestCode = -1;

            /// <summary>
            /// 建構共用設定
            /// </summary>
            public AndroidNotificationConfiguration(long secondsFromNow, string text)
            {
                this.secondsFromNow = secondsFromNow;
                this.text = text;

            }

            /// <summary>
            /// Build 確定配置
            /// </summary>
            /// <returns></returns>
            public AndroidNotificationConfiguration build()
            {
                // The integer overload of Range excludes its upper bound, so the code falls in 0
                // to int.MaxValue - 1. Once set, later build calls keep it, so calling build twice
                // does no harm.
                if (requestCode == -1)
                    requestCode = UnityEngine.Random.Range(0, int.MaxValue);

                return this;
            }
        }

        #region Android Bridge
        public static int scheduleNotification(AndroidNotificationConfiguration config)
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
                return -1;

            config.build();
            // The using block disposes the Java class handle after each call.
            using (var pluginClass = new UnityEngine.AndroidJavaClass("com.teldatia.notification.LocalNotification"))
            {
                // JsonUtility writes the public fields secondsFromNow, text and requestCode.
                return pluginClass.CallStatic<int>("scheduleNotification", UnityEngine.JsonUtility.ToJson(config));
            }
        }
        public static void cancelNotification(int notificationId)
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
                return;

            using (var pluginClass = new UnityEngine.AndroidJavaClass("com.teldatia.notification.LocalNotification"))
            {
                pluginClass.CallStatic("cancelNotification", notificationId);
            }
        }
        public static void cancelAllNotifications()
        {
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
                return;

            using (var pluginClass = new UnityEngine.AndroidJavaClass("com.teldatia.notification.LocalNotification"))
            {
                pluginClass.CallStatic("cancelAllNotifications");
            }
        }
        #endregion

    }
}
