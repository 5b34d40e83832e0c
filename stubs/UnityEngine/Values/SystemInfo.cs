// Stand-in for the Unity engine: SystemInfo, describing this machine as a handheld Android device.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3,
    }

    public static class SystemInfo
    {
        static string s_DeviceId;

        // Stable for this machine and user, 32 hex digits like a device id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_DeviceId;
            }
        }

        public static string deviceModel { get { return "Headless " + Environment.MachineName; } }
        public static string operatingSystem { get { return "Android OS (" + Environment.OSVersion + ")"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
    }
}
