// Stand-in for the Unity engine: the Android Java bridge. No Java VM exists headless: calls do nothing and return
// default values, except that a Java object result is a fresh plain AndroidJavaObject so chained calls run on, and
// the static calls of the game's own device plugins, which AndroidDevice answers.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { javaClassName = className; }

        internal string javaClassName { get; }

        internal static T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(member);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { AndroidDevice.Call(javaClassName, methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(methodName); }
        public FieldType Get<FieldType>(string fieldName) { return Result<FieldType>(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public void CallStatic(string methodName, params object[] args) { AndroidDevice.Call(javaClassName, methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result = AndroidDevice.Call(javaClassName, methodName, args);
            return result is ReturnType value ? value : Result<ReturnType>(methodName);
        }
        public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(fieldName); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }

    public static class AndroidJNIHelper
    {
        // A Java array converts to an empty managed array.
        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
        {
            if (typeof(ArrayType).IsArray) return (ArrayType)(object)Array.CreateInstance(typeof(ArrayType).GetElementType(), 0);
            return default(ArrayType);
        }
    }
}

namespace UnityEngine
{
    // Stand-in for the device side of the game's own Android plugins: the clipboard plugin puts its text on this
    // process's clipboard (GUIUtility.systemCopyBuffer); the local notification plugin keeps the alarms it is given
    // (JSON with secondsFromNow, text and requestCode, the requestCode being the id it answers) until they are
    // cancelled or the host starts again; the inline web view keeps the address it shows until it is closed (nothing
    // is fetched). Other classes and methods answer nothing.
    public static class AndroidDevice
    {
        public sealed class Notification
        {
            public int id;
            public long secondsFromNow;
            public string text;
        }

        static readonly List<Notification> s_Notifications = new List<Notification>();

        // The alarms scheduled and not cancelled, in the order given.
        public static IReadOnlyList<Notification> Notifications { get { return s_Notifications; } }

        // The address the inline web view shows; null while it is closed.
        public static string WebViewUrl { get; private set; }

        // A fresh device for each start of the host.
        internal static void Reset() { s_Notifications.Clear(); WebViewUrl = null; }

        internal static object Call(string javaClass, string method, object[] args)
        {
            switch (javaClass + "." + method)
            {
                case "com.teldatia.unityplugin.Clipboard.setClipboard":
                    GUIUtility.systemCopyBuffer = (string)args[0];
                    return null;
                case "com.teldatia.notification.LocalNotification.scheduleNotification":
                    JsonElement config = JsonDocument.Parse((string)args[0]).RootElement;
                    Notification alarm = new Notification
                    {
                        id = config.GetProperty("requestCode").GetInt32(),
                        secondsFromNow = config.GetProperty("secondsFromNow").GetInt64(),
                        text = config.GetProperty("text").GetString(),
                    };
                    s_Notifications.Add(alarm);
                    return alarm.id;
                case "com.teldatia.notification.LocalNotification.cancelNotification":
                    s_Notifications.RemoveAll(n => n.id == (int)args[0]);
                    return null;
                case "com.teldatia.notification.LocalNotification.cancelAllNotifications":
                    s_Notifications.Clear();
                    return null;
                case "plugin.teldatia.com.auerwebview.EtceteraPlugin.instance":
                    return new AndroidJavaObject(javaClass);
                case "plugin.teldatia.com.auerwebview.EtceteraPlugin.inlineWebViewShow":
                    WebViewUrl = (string)args[0];
                    return null;
                case "plugin.teldatia.com.auerwebview.EtceteraPlugin.inlineWebViewClose":
                    WebViewUrl = null;
                    return null;
            }
            return null;
        }
    }
}
