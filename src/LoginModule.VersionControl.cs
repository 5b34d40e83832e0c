/*
 * Requests version-control settings from the server and applies the reply to static client
 * settings. Require_VseEnvironment sends a packet built from channel, client version and language.
 * When the reply arrives, it writes the server node IDs and QA flag, then reads a set of keys from
 * the reply's jsonInfo string before running the caller's callback. Most keys act as on/off
 * switches. A key whose trimmed value is empty leaves its setting as it was, so a reply can change
 * just some switches.
 */
using System;
using com.teldatia.game.protobuf;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class LoginModule : DataModuleBase
{
    private VersionControlServerPacket CreateVersionControlPacket()
    {
        return new VersionControlServerPacket
        {
            channelPlatformType = (int)RPS_ProjectSettings.ChannelType(),
            clientVersion = Utility_SDK.GetGameVersionName(),
            languageCode = LanguageModule.CurrentLanguageCodeEnum.ToString(),
        };
    }

    /// <summary>
    /// Only sends the request; the response handler decides what to do with the reply, and no
    /// settings are applied here.
    /// </summary>
    public void Require_VersionControl(Action<RootPacket> iResCallBack)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(CreateVersionControlPacket(), iResCallBack, false);
    }

    public void Require_VseEnvironment(Action iResCallBack)
    {
        // Settings are applied before iResCallBack runs, so the callback sees the updated values.
        Require_VersionControl(delegate(RootPacket iRootRes)
        {
            SetServerAdditionalInfo_to_client(iRootRes.VersionControlServerRes);
            if (iResCallBack != null)
            {
                iResCallBack();
            }
        });
    }

    public void SetServerAdditionalInfo_to_client (VersionControlServerRes iPacketRes)
    {
        // Node IDs are copied as received, with no checks, and replace any values set before.
        RPS_ProjectSettings.SoftUpdateSettingsNodeID_FromServer = iPacketRes.settingsNodeId;                    // 設定黨節點
        RPS_ProjectSettings.SoftUpdateArtNodeID_FromServer = iPacketRes.artNodeId;                              // 美術檔案節點
        RPS_ProjectSettings.SoftUpdateTranslationNodeID_FromServer = iPacketRes.translationNodeId;              // 翻譯檔案節點

        // isQA is copied directly, so unlike the JSON switches it is overwritten by every reply.
        RPS_ProjectSettings.QAUiMode = iPacketRes.isQA;

        // 偈的JSON字串
        string _json = iPacketRes.jsonInfo;

        string _loginAnnouncement = Utility.jsonKeyToValue("loginAnnouncement", _json);
        _loginAnnouncement = _loginAnnouncement.Trim();

        string _notifyNewVer = Utility.jsonKeyToValue("notifyNewVer", _json);
        _notifyNewVer = _notifyNewVer.Trim();
        // This switch rule is used for the flags below. An empty trimmed value keeps the old
        // setting, exactly "1" sets true, and any other text, such as "0" or "true", sets false.
        if (_notifyNewVer != string.Empty)
        {
            if (_notifyNewVer == "1")
            {
                RPS_ProjectSettings.isNotifyNewVersion_FromServer = true;
            }
            else
            {
                RPS_ProjectSettings.isNotifyNewVersion_FromServer = false;
            }
        }

        //小遊戲判斷
        //判斷獨自戰鬥 測試開關
        string _YimoBattle = Utility.jsonKeyToValue("YimoBattle", _json);
        _YimoBattle = _YimoBattle.Trim();
        if (_YimoBattle != string.Empty)
        {
            if (_YimoBattle == "1")
            {
                RPS_ProjectSettings.is_YimoBattle_enable = true;
            }
            else
            {
                RPS_ProjectSettings.is_YimoBattle_enable = false;

            }
        }

        //判斷夢境十字路口 測試開關
        string _WuDouPVP = Utility.jsonKeyToValue("WuDouPVP", _json);
        _WuDouPVP = _WuDouPVP.Trim();
        if (_WuDouPVP != string.Empty)
        {
            if (_WuDouPVP == "1")
            {
                RPS_ProjectSettings.is_WuDouPVP_enable = true;
            }
            else
            {
                RPS_ProjectSettings.is_WuDouPVP_enable = false;

            }
        }
        //判斷的各個戰鬥回傳json log

        //pve
        string udp_pve_log = Utility.jsonKeyToValue("udp_pve_log", _json);
        // The two log switches are written to FunctionStatusForReview rather than
        // RPS_ProjectSettings, under the same switch rule.
        udp_pve_log = udp_pve_log.Trim();

        if (udp_pve_log != string.Empty)
        {
            if (udp_pve_log == "1")
            {
                FunctionStatusForReview.isUDP_log_PVE_enable = true;
            }
            else
            {
                FunctionStatusForReview.isUDP_log_PVE_enable = false;
            }
        }

        //非pve
        string udp_notpve_log = Utility.jsonKeyToValue("udp_notpve_log", _json);
        udp_notpve_log = udp_notpve_log.Trim();

        if (udp_notpve_log != string.Empty)
        {
            if (udp_notpve_log == "1")
            {
                FunctionStatusForReview.isUDP_log_notPVE_enable = true;
            }
            else
            {
                FunctionStatusForReview.isUDP_log_notPVE_enable = false;
            }
        }

        //ip setting
        string _udp_log_ip = Utility.jsonKeyToValue("udp_log_ip", _json);
        _udp_log_ip = _udp_log_ip.Trim();
        // The address is taken as given, with no format check here.
        if (_udp_log_ip != string.Empty)
        {
            RPS_ProjectSettings.UDP_LogServer_ip = _udp_log_ip;
        }

        //port setting
        string _udp_log_port = Utility.jsonKeyToValue("udp_log_port", _json);
        _udp_log_port = _udp_log_port.Trim();
        if (_udp_log_port != string.Empty)
        {
            // int.Parse throws on text that is not an integer. The exception leaves every setting
            // after this point unapplied, and the caller's callback does not run.
            RPS_ProjectSettings.UDP_LogServer_PORT = int.Parse(_udp_log_port);
        }

        //json to  bool
        string Official_Vse = Utility.jsonKeyToValue("Official_Vse", _json);
        Official_Vse = Official_Vse.Trim();
        if (Official_Vse != string.Empty)
        {
            // Applies the same switch rule as a single comparison, and logs the result so the
            // applied value can be checked.
            FunctionStatusForReview.isOfficial_Vse = Official_Vse == "1";
            Debug.Log("FunctionStatusForReview.isOfficial_Vse===>" + FunctionStatusForReview.isOfficial_Vse);

        }

        //判斷台灣Ios 是否打開海外簽證

        string IOSHami = Utility.jsonKeyToValue("IOSHami", _json);
        // IOSHami, AndroidHami and HamiTest each set a separate flag, and no relation between them
        // is enforced here.
        IOSHami = IOSHami.Trim();
        if (IOSHami != string.Empty)
        {
            if (IOSHami == "1")
            {
                RPS_ProjectSettings.is_IOSHami_enable = true;
            }
            else
            {
                RPS_ProjectSettings.is_IOSHami_enable = false;


            }
        }
        //判斷台灣Android 是否打開海外簽證

        string AndroidHami = Utility.jsonKeyToValue("AndroidHami", _json);
        AndroidHami = AndroidHami.Trim();
        if (AndroidHami != string.Empty)
        {
            if (AndroidHami == "1")
            {
                RPS_ProjectSettings.is_AndroidHami_enable = true;
            }
            else
            {
                RPS_ProjectSettings.is_AndroidHami_enable = false;


            }
        }

        //判斷是否要開「所有海外應用程式」
        string hamiTest = Utility.jsonKeyToValue("HamiTest", _json);
        hamiTest = hamiTest.Trim();
        if (hamiTest != string.Empty)
        {
            if (hamiTest == "1")
            {
                RPS_ProjectSettings.is_HamiTest_enable = true;
            }
            else
            {
                RPS_ProjectSettings.is_HamiTest_enable = false;
            }
        }
    }
}
