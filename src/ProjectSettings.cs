/*
 * Holds shared constants: a root path for language images and a fixed table of server entries.
 * Each entry pairs a name with an address, a port and an SSL flag, and IpPort_To_HostName searches
 * the table to label a connection.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// This class is for personal preferences or some constants
/// </summary>
public static class ProjectSettings
{
    public static string pathRootOfLanguagePic = "Art/VersionShare/Texture/Language";//關於語言圖檔的根路徑

    //-- 連線設定
    public static List<IP_PortClass> IP_Port_HostList = new List<IP_PortClass>()
    {
        //[維運測試機] 流程及維運測試使用        
        new IP_PortClass()
        {
            Name = "[Renew維運測試]Host",
            isUseSSL = true,
            IP = "203.0.113.10",
            PORT = 6694,
			isOfficel = false,
        },

		//[送審機] 目前所有版號送審用的機台都被拿來這個用途
		new IP_PortClass()
		{
			Name = "[Renew送審]Host",
			isUseSSL = true,
			IP = "203.0.113.10",
			PORT = 1692,
			isOfficel = false,
		},

        //[主線開發機]
        new IP_PortClass()
        {
            Name = "[Renew主線開發]Host",
            isUseSSL = true,
            IP = "203.0.113.20",
            PORT = 1690,
			isOfficel = false,
        },

		//[線上正式玩家(tw)]
		new IP_PortClass()
		{
			Name = "[Renew線上正式(玩家tw)]Host",/* 對玩家開放之線上正式 */
			isUseSSL = true,
			IP = "203.0.113.10",
			PORT = 6688,
			isOfficel = true,
		},
    };

    #region 取的port來源
    /// <summary>
    /// Linear scan that returns the first entry whose address, port and SSL flag all match exactly.
    /// Entries sharing an address are told apart by port, and a match is prefixed with "[Default]".
    /// </summary>
    public static string IpPort_To_HostName(string iIp, int iPort, bool iIsUseSSL, bool isShowQASettingUi)
    {
        for (int i = 0; i < IP_Port_HostList.Count; i++)
        {
            if ((IP_Port_HostList[i].IP == iIp) && (IP_Port_HostList[i].PORT == iPort) && (IP_Port_HostList[i].isUseSSL == iIsUseSSL))
            {
                return ("[Default]" + IP_Port_HostList[i].Name);
            }
        }
        
        // Reached whenever nothing matches, including when the list is empty.
        return ("Default Host");
    }
    #endregion 取的port來源
}
