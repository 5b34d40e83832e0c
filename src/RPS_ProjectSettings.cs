/*
 * Gathers build-wide settings: constants, mutable static switches, and getters that pick values by
 * edition, channel and current language. Four edition flags (isVersion_TwOnlyR returning true, the
 * rest false) and ChannelType(), fixed to GooglePlay, decide nearly every branch; most getters are
 * if-chains where the first true flag in that getter's order wins. Download paths join
 * softUpdateUrl with a node id and a file name, and several node ids can be overridden by the
 * *_FromServer fields, where -1 means no override. Many getters read one OtherSettingsData row
 * from Singleton<SettingsModule> on every call, choosing the row id or the str, str_jp or str_asia
 * column by edition.
 */
using System.Net.Sockets;
using UnityEngine;

public static class RPS_ProjectSettings {
    /// <summary>
    /// A const, so its value is compiled into every place that reads it; changing it needs those
    /// places rebuilt.
    /// </summary>
    public const int TeldatiaGameId = 2;

    /// <summary>
    /// Every member of the enums below has an explicit number, so reordering or inserting members
    /// leaves existing numbers unchanged.
    /// </summary>
    public enum eChannelType {
        None = 0,
        AppleStore = 1,
        GooglePlay = 2,
        Unity_Editor = 3,
        GameRoom = 4
    }
    public enum eClientOS_PlatformType {
        None = 0,
        IOS = 1,
        Android = 2,
        Unity_Editor = 3,
        Windows = 4
    }
    /// <summary>
    /// None is 0 here, as in the two enums above, so a default-initialized field of this type reads
    /// as None.
    /// </summary>
    public enum eIAP_CashType {
        None = 0,
        Apple = 1,
        Google = 2,
        MyCard = 3,
        FacebookPayments = 4
    }
    /// <summary>
    /// Unlike the enums above this one starts at 1 and has no None member, so
    /// default(eIAP_CashActionType) is 0, a value with no name; code switching on a
    /// zero-initialized field lands in no named case.
    /// </summary>
    public enum eIAP_CashActionType {
        Normal = 1,          //一般
        GiftPackage = 2,     //禮包
        Order = 3,           //訂單
        MonthCard = 4,        //月卡
        GrownUp = 5          //成長基金
    }

    public const string Const_LastLoginIndex_Key = "Const_LastLoginIndex_Key_Jp3";

    //推播校正iOS != Android
    public const string GOOGLE_PUSH_REGISTER = "http://sns-notifi.game.example/google_push_register.jsp";
    public const string APPLE_PUSH_REGISTER = "http://sns-notifi.game.example/apple_push_register.jsp";

    public const string WebLoginHost = "https://login-callavo.game.example/";
    public static int RosourcesUnLoadCount = 5;
    /// <summary>
    /// A format template with three slots, {0} account, {1} gs_id and {2} redeem_code, in the order
    /// the query names them; string.Format with fewer than three arguments throws FormatException.
    /// </summary>
    public static string HAMI_ExchangeURL = "https://api-rps.game.example/payment/hami_order.jsp?account={0}&gs_id={1}&redeem_code={2}";
    public static string LineAt_AddURL = "http://smarturl.it/gametolineat";

    /// <summary>
    /// A static field rather than a const, so it starts as zhtw but can be reassigned at run time.
    /// </summary>
    public static eLanguageCode defaultLanguageCode = eLanguageCode.zhtw;

    /// <summary>
    /// Three separator strings named by their roles; the array splitter is the two-character
    /// sequence comma then dollar, not a single comma, so a lone comma does not match it.
    /// </summary>
    public static string settingsEndOfLineSymbol = "┤";
    public static string settingsSplitterOfArraySymbol = ",$";
    public static string settingsSplitterOfFieldSymbol = "|";

    public static string GameRoom_StandAlone_Winsows_ClientVersion = "1.5.5";

    #region 外部測試tw42 FB登入 ，TestSchedulerServer相關
    public static string IsQcloudTest_FirstConnect_SchedulerServer_IP = "203.0.113.13";

    /// <summary>
    /// Copies WebLoginHost at type initialization; since WebLoginHost is const the two start equal,
    /// and this field can later be reassigned on its own.
    /// </summary>
    public static string HomeActivityWebViewURL = WebLoginHost;

    //User Log Server
    public static string UDP_LogServer_ip = "203.0.113.14";
    public static int UDP_LogServer_PORT = 8001;

    /// <summary>
    /// Node id used by BackEnd_noneLanguagePic_URL. Flags are tested in the order TwOnlyR, JpOnlyJ,
    /// SE_AsiaOnlyA, so with TwOnlyR true the result is 309 and the later branches are not reached.
    /// </summary>
    private static int m_BackEnd_noneLanguagePic_Node_id {
        get {
            if (isVersion_TwOnlyR) {
                return 309;
            } else if (isVersion_JpOnlyJ) {
                return 9;
            } else if (isVersion_SE_AsiaOnlyA) {
                return 58;
            } else {
                return 309;
            }
        }
    }
    /// <summary>
    /// Node id used by BackEndLanguagePic_URL: an edition branch, then a switch on
    /// LanguageModule.CurrentLanguageCodeEnum inside it, whose default covers any code other than
    /// zhtw, enus and jajp. SE_AsiaOnlyA ignores language and returns 59. Example: TwOnlyR true and
    /// language enus gives 311.
    /// </summary>
    private static int m_BackEndLanguagePic_Node_id {
        get {
            if (isVersion_TwOnlyR) {
                switch (LanguageModule.CurrentLanguageCodeEnum) {
                    case eLanguageCode.zhtw:
                        return 310;
                    case eLanguageCode.enus:
                        return 311;
                    case eLanguageCode.jajp:
                        return 312;
                    default:
                        return 310;
                }
            } else if (isVersion_JpOnlyJ) {
                switch (LanguageModule.CurrentLanguageCodeEnum) {
                    case eLanguageCode.zhtw:
                        return 318;
                    case eLanguageCode.enus:
                        return 319;
                    case eLanguageCode.jajp:
                        return 10;
                    default:
                        return 318;
                }
            } else if (isVersion_SE_AsiaOnlyA) {
                return 59;
            } else {
                switch (LanguageModule.CurrentLanguageCodeEnum) {
                    case eLanguageCode.zhtw:
                        return 310;
                    case eLanguageCode.enus:
                        return 312;
                    case eLanguageCode.jajp:
                        return 311;
                    default:
                        return 312;
                }
            }

        }
    }
    /// <summary>
    /// Each edition flag returns a constant, TwOnlyR true and the other four false. The getters
    /// below test these in differing orders, so making more than one flag true would let each
    /// getter's own check order decide the result.
    /// </summary>
    public static bool isVersion_TwOnlyR {
        get {
            return true;
        }
    }
    public static bool isVersion_SE_AsiaOnlyA {
        get {
            return false;
        }
    }
    public static bool isVersion_JpOnlyJ {
        get {
            return false;
        }
    }
    public static bool isVersion_OnlyCoBattle {
        get {
            return false;
        }
    }
    /// <summary>
    /// A separate flag from isVersion_TwOnlyR; wherever both appear, TwOnly is tested first.
    /// </summary>
    public static bool isVersion_TwOnly {
        get {
            return false;
        }
    }
    /// <summary>
    /// Builds softUpdateUrl, then "/node", the id and a trailing slash, so callers can append a
    /// file name directly. With TwOnlyR true this is softUpdateUrl followed by /node309/.
    /// </summary>
    public static string BackEnd_noneLanguagePic_URL {
        get {
            return string.Format("{0}/node{1}/", softUpdateUrl, m_BackEnd_noneLanguagePic_Node_id);
        }
    }
    /// <summary>
    /// Same shape as the URL above, but the node id also depends on the current language, so the
    /// result changes after a language switch and a value read earlier is not updated.
    /// </summary>
    public static string BackEndLanguagePic_URL {
        get {
            return string.Format("{0}/node{1}/", softUpdateUrl, m_BackEndLanguagePic_Node_id);
        }
    }
    /// <summary>
    /// Constant folder name, also returned by VersionArea_to_FolderName when no edition flag is
    /// set.
    /// </summary>
    public static string AssetShare_to_FolderName {
        get {
            return "VersionShare";
        }
    }

    /// <summary>
    /// Tests TwOnly before TwOnlyR; with TwOnly, JpOnlyJ and SE_AsiaOnlyA false, TwOnlyR yields
    /// TwOnlyR. The last branch runs only when all four flags are false: it logs an error and falls
    /// back to the shared folder name.
    /// </summary>
    public static string VersionArea_to_FolderName {
        get {
            if (isVersion_TwOnly) {
                return "TwOnly";
            } else if (isVersion_JpOnlyJ) {
                return "JpOnlyJ";
            } else if (isVersion_SE_AsiaOnlyA) {
                return "AsiaOnlyA";
            } else if (isVersion_TwOnlyR) {
                return "TwOnlyR";
            } else {
                Debug.LogError("錯誤的版本、路徑錯誤");
                return AssetShare_to_FolderName;
            }
        }
    }

    //各渠道，共用同scheduler IP ,改看這各 
    //-------------------------------大渠道 > 版本(國家，語系) > IP-Port --------------------------------
    #region 指定IP PORT 連線至 Server Master

    public static string FirstConnect_SchedulerServer_IP {
        // Scheduler address for the first connection, chosen by edition with JpOnlyJ tested first;
        // the TwOnlyR branch and the final fallback return the same address.
        get {
            if (isVersion_JpOnlyJ) {
                return "203.0.113.11";
            } else if (isVersion_SE_AsiaOnlyA) {
                return "203.0.113.12";
            } else if (isVersion_TwOnlyR) {
                return "203.0.113.10";
            } else {
                return "203.0.113.10";
            }
        }
    }


    /// <summary>
    /// Port paired with FirstConnect_SchedulerServer_IP. TwOnlyR has its own port while JpOnlyJ,
    /// SE_AsiaOnlyA and the fallback share another, so changing one edition's address may also mean
    /// changing its port here.
    /// </summary>
    public static int FirstConnect_SchedulerServer_PORT {
        get {
            if (isVersion_JpOnlyJ) {
                return 1690;
            } else if (isVersion_SE_AsiaOnlyA) {
                return 1690;
            } else if (isVersion_TwOnlyR) {
                return 6690;
            } else {
                return 1690;
            }
        }
    }

    #endregion
    #region  不同channel 前往下載載點（store、安裝檔、ＵｒｌＰａｔｈ。。等）

    /// <summary>
    /// Link per channel. Since ChannelType() returns GooglePlay, that case runs and, with TwOnlyR
    /// true, its first branch is taken; the package-name link is built only when neither TwOnlyR
    /// nor SE_AsiaOnlyA holds. A channel without a case here, such as GameRoom or None, logs an
    /// error and returns an empty string, which callers must handle.
    /// </summary>
    public static string GetDownloadURL() {
        
        switch (ChannelType()) {
            case eChannelType.Unity_Editor:
                return "https://unity3d.com/";
            case eChannelType.GooglePlay:
                //google再次 differ by country
                if (isVersion_TwOnlyR) {
                    return "http://hyperurl.co/DiosaforceUpdate";
                } else if (isVersion_SE_AsiaOnlyA) {
                    return "http://hyperurl.co/DiosaforceUpdate2";
                } else {
                    return "https://play.google.com/store/apps/details?id=" + Utility_SDK.GetAppPackageName();
                }
            case eChannelType.AppleStore:
                if (isVersion_JpOnlyJ) {
                    return "https://itunes.apple.com/us/app/%E5%B9%BB%E6%83%B3%E5%A4%A7%E9%99%B8%E3%82%A8%E3%83%AC%E3%82%B9%E3%83%88%E3%83%AA%E3%82%A2/idYOUR_APP_ID?l=ja&ls=1&mt=8";
                } else if (isVersion_TwOnlyR) {
                    return "http://hyperurl.co/DiosaforceUpdate";
                } else if (isVersion_SE_AsiaOnlyA) {
                    return "http://hyperurl.co/DiosaforceUpdate2";
                } else {
                    return "http://hyperurl.co/DiosaforceUpdate";
                }
            default:
                Debug.LogError("渠道對應的下載URL 尚未定義，渠道：" + ChannelType());
                return string.Empty;
        }
    }
    /// <summary>
    /// Display name per channel; unlike GetDownloadURL it has a GameRoom case. Unmatched channels
    /// log an error and return an empty string.
    /// </summary>
    public static string GetDownloadSitName() {
        switch (ChannelType())
        {
            case eChannelType.Unity_Editor:
                return "   電腦Editor運行時，Build檔設定的版號，應該設定為1.0   ";
            case eChannelType.GooglePlay:
                return "Google Play";
            case eChannelType.AppleStore:
                return "Apple Store";
            case eChannelType.GameRoom:
                return "Gameroom";
            default:
                Debug.LogError("渠道下載位置名稱尚未定義");
                return string.Empty;
        }
    }

    /// <summary>
    /// Fixed to GooglePlay, and every channel switch in this class (download link, site name,
    /// soft-update node ids, the IsChannel_ checks) follows from this single return value.
    /// </summary>
    public static eChannelType ChannelType() {
        return eChannelType.GooglePlay;
    }
    #endregion

    public static int PurchaseChannelType {
        get {
            return 0;
        }
    }

    #region Server URL
    /// <summary>
    /// The MD5 list path is softUpdateUrl + "/list/" + terms_NodeID + ".txt"; with TwOnlyR the node
    /// id comes from the else branch of terms_NodeID, giving /list/301.txt.
    /// </summary>
    public static string Terms_MD5_Url {
        get {
            return string.Format("{0}/list/{1}.txt", softUpdateUrl, terms_NodeID);
        }
    }
    /// <summary>
    /// Uses the same terms_NodeID as Terms_MD5_Url, so both paths point into one node; the file
    /// name follows the current language unless the edition is SE_AsiaOnlyA.
    /// </summary>
    public static string Terms_Url {
        get {
            return string.Format("{0}/node{1}/{2}", softUpdateUrl, terms_NodeID, termsFileName);
        }
    }
    /// <summary>
    /// The node comes from SoftUpdateLoginAnnouncementNodeID, which no server field overrides,
    /// while the file name follows the current language.
    /// </summary>
    public static string announcement_Url {
        get {
            return string.Format("{0}/node{1}/{2}", softUpdateUrl, SoftUpdateLoginAnnouncementNodeID, announcementFileName);
        }
    }
    /// <summary>
    /// Uses GetLanguageTranslatedFile_NodeID, so the QA override, then the server override, then
    /// the edition default decide the node.
    /// </summary>
    public static string LanguageTranslateFile_Url {
        get {
            return string.Format("{0}/node{1}/{2}", softUpdateUrl, GetLanguageTranslatedFile_NodeID, languageTranslatedFileName);
        }
    }
    /// <summary>
    /// Unlike LanguageTranslateFile_Url this reads LanguageTranslatedFile_NodeID directly, so
    /// SoftUpdateTranslationNodeID_FromServer_QA has no effect here; only the regular server
    /// override and the edition default do.
    /// </summary>
    public static string LanguageTranslateFile_Url_beforeLoading {
        get {
            return string.Format("{0}/node{1}/{2}", softUpdateUrl, LanguageTranslatedFile_NodeID, languageTranslated_BeforeLoadingFileName);
        }
    }

    #endregion

    /// <summary>
    /// A base address with no trailing slash; each path builder formats it as "{0}/node..." or
    /// "{0}/list...", so a slash added here would appear twice. TwOnlyR falls to the last branch.
    /// </summary>
    public static string softUpdateUrl {
        get {
            if (isVersion_JpOnlyJ) {
                return string.Format("https://cdn.jp-publisher.example");
            } else if (isVersion_SE_AsiaOnlyA) {
                return string.Format("http://cdn.asia-publisher.example");
            } else {
                return string.Format("https://storage.googleapis.com/softupdate-rps.game.example");
            }
        }
    }
    /// <summary>
    /// Other editions prefix the current language code string, so a code string C gives
    /// C_terms.txt, fetched from the node in terms_NodeID.
    /// </summary>
    public static string termsFileName {
        get {
            if (isVersion_SE_AsiaOnlyA) {//東南亞版 條文固定英文
                return "enus_terms.txt";
            } else {
                return LanguageModule.CurrentLanguageCodeString + "_terms.txt";
            }
            
        }
    }
    /// <summary>
    /// Ids are strings and are only formatted into URLs here; TwOnlyR has no branch of its own and
    /// gets the else value 301.
    /// </summary>
    public static string terms_NodeID {
        get {
            if (isVersion_JpOnlyJ) {
                return "7";
                    }
            else if (isVersion_SE_AsiaOnlyA) {
                return "61";
                    }
            else {
                return "301";
            }
        }
    }
    /// <summary>
    /// A SoftUpdateTranslationNodeID_FromServer value other than -1, including 0, replaces the
    /// edition default. Example: set to 400 it returns "400"; left at -1 with TwOnlyR it returns
    /// "321".
    /// </summary>
    public static string LanguageTranslatedFile_NodeID {
        get {
            if (SoftUpdateTranslationNodeID_FromServer != -1) {
                return SoftUpdateTranslationNodeID_FromServer.ToString();
            }
            if (isVersion_JpOnlyJ) {
                return "11";
            }
            else if (isVersion_SE_AsiaOnlyA) {
                return "60";
        }
             else {
                return "321";
            } 
        }
    }

    /// <summary>
    /// Layered on LanguageTranslatedFile_NodeID: a QA value other than -1 replaces whatever that
    /// returned, giving the priority QA override, then server override, then edition default.
    /// </summary>
    public static string GetLanguageTranslatedFile_NodeID {
        get {
            string val = LanguageTranslatedFile_NodeID;
            if (SoftUpdateTranslationNodeID_FromServer_QA != -1) {
                val = SoftUpdateTranslationNodeID_FromServer_QA.ToString();
            }
            return val;
        }
    }

    /// <summary>
    /// Always starts with tw_ whatever the edition, with the current language code string in the
    /// middle.
    /// </summary>
    public static string announcementFileName {
        get {
            return string.Format("tw_{0}_Announcement.txt", LanguageModule.CurrentLanguageCodeString);
        }
    }

    public static string languageTranslatedFileName {
        get {
            return string.Format("LanguageSettings_{0}.txt", LanguageModule.CurrentLanguageCodeString);
        }
    }
    /// <summary>
    /// The Native variant is used by LanguageTranslate File_Url_beforeLoading and the plain one by
    /// LanguageTranslateFile_Url; both names change with the current language.
    /// </summary>
    public static string languageTranslated_BeforeLoadingFileName {
        get {
            return string.Format("LanguageSettingsNative_{0}.txt", LanguageModule.CurrentLanguageCodeString);
        }
    }

    public static IP_PortClass DefaultHost = new IP_PortClass() { Name = "None", IP = "192.168.110.221", PORT = 1689 };

    public static bool IsResetToDefaultServer() {
        return false;
    }


    /// <summary>
    /// Node-id overrides, all starting at -1, the value each getter here treats as not set. Being
    /// public mutable statics, they take effect only for reads made after they are assigned. The
    /// settings and art fields feed GetSettings_SoftUpdateNodeID and GetArtAsset_SoftUpdateNodeID;
    /// the two translation fields feed the language-file node getters.
    /// </summary>
    public static int SoftUpdateSettingsNodeID_FromServer = -1;
    public static int SoftUpdateArtNodeID_FromServer = -1;
    public static int SoftUpdateTranslationNodeID_FromServer = -1;
    public static int SoftUpdateTranslationNodeID_FromServer_QA = -1;

    /// <summary>
    /// A fixed node per edition; the server does not fill this one.
    /// </summary>
    public static string SoftUpdateLoginAnnouncementNodeID {
        // With TwOnlyR true the first branch returns "299"; the final else runs only when all
        // three tested flags are false.
        get {
            if (isVersion_TwOnlyR) {
                return "299";
            } else if (isVersion_JpOnlyJ) {
                return "8";
            } else if (isVersion_SE_AsiaOnlyA) {
                return "57";
            } else {
                return "99";
            }
        }
    }

    /// <summary>
    /// Reads row 205 when FunctionStatusForReview.isOfficial_Vse is true and row 182 otherwise,
    /// always from the str_jp column; it does not consult the edition flags.
    /// </summary>
    public static string Get_JP_RuleUrl() {
        if (FunctionStatusForReview.isOfficial_Vse) {
            
            // GetSettingsObj_ByPrimaryKey finds the OtherSettingsData row whose otherSettingsID
            // matches; nothing here is cached, so every getter read repeats the lookup and needs
            // the settings module ready at that moment.
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 205).str_jp;
        } else {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 182).str_jp;
        }
    }

    /// <summary>
    /// Server override first, then 130 for GooglePlay, AppleStore and Unity_Editor; GameRoom shares
    /// the default case and gets 0, as do None and any unlisted value. With the fixed GooglePlay
    /// channel and no override the result is 130.
    /// </summary>
    public static int GetSettings_SoftUpdateNodeID() {
        if (SoftUpdateSettingsNodeID_FromServer != -1) {
            return SoftUpdateSettingsNodeID_FromServer;
        }
        switch (ChannelType()) {
            case eChannelType.GooglePlay:
                return 130;
            case eChannelType.AppleStore:
                return 130;
            case eChannelType.Unity_Editor:
                return 130;
            case eChannelType.GameRoom:
            default:
                return 0;
        }
    }
    /// <summary>
    /// The same override rule, but each channel has its own default: GooglePlay 131, AppleStore
    /// 115, Unity_Editor 123, anything else 0. Example: override at -1 with GooglePlay gives 131;
    /// override set to 0 gives 0, since only -1 is skipped.
    /// </summary>
    public static int GetArtAsset_SoftUpdateNodeID() {
        if (SoftUpdateArtNodeID_FromServer != -1) {
            return SoftUpdateArtNodeID_FromServer;
        }
        switch (ChannelType()) {
            case eChannelType.GooglePlay:
                return 131;
            case eChannelType.AppleStore:
                return 115;
            case eChannelType.Unity_Editor:
                return 123;
            case eChannelType.GameRoom:
                return 0;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Hard-coded to Android, returned as its enum number 2; ClientOS_Platform_Str returns the
    /// matching lowercase text, so the two need to be changed together.
    /// </summary>
    public static int ClientOS_Platform() {
        return (int)eClientOS_PlatformType.Android;
    }
    public static string ClientOS_Platform_Str() {
        return "android";
    }
    /// <summary>
    /// The feature switches below share one pattern: an if-chain over the edition flags with TwOnly
    /// first and false at the end. With the current flags TwOnlyR decides, so Get_VipState and
    /// Get_BuyCoinState give false, Get_AccountLinkState false, and IsShow_AccountInfo_NowLogin and
    /// Get_BindingUIState true.
    /// </summary>
    public static bool Get_VipState {
        get {
            if(isVersion_TwOnly) {
                return true;
            } else if (isVersion_TwOnlyR) {
                return false;
            } else if (isVersion_SE_AsiaOnlyA) {
                return false;
            } else if (isVersion_JpOnlyJ) {
                return false;
            }  
            return false;
        }
            
    }

    public static bool Get_BuyCoinState {
        get {
            if (isVersion_TwOnly) {
                return true;
            } else if (isVersion_TwOnlyR) {
                return false;
            } else if (isVersion_SE_AsiaOnlyA) {
                return false;
            } else if (isVersion_JpOnlyJ) {
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// True for each of the four named editions; false only when none of them is set.
    /// </summary>
    public static bool Get_IAPState {
        get {
            if (isVersion_TwOnly) {
                return true;
            } else if (isVersion_TwOnlyR) {
                return true;
            } else if (isVersion_SE_AsiaOnlyA) {
                return true;
            } else if (isVersion_JpOnlyJ) {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Each edition reads its own row and returns the integer value column: 223 for SE_AsiaOnlyA,
    /// 222 for JpOnlyJ, 221 otherwise, which is the row TwOnlyR reads.
    /// </summary>
    public static int Get_LineState {
        get {
            if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 223).value;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 222).value;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 221).value;
            }
        }
            
    }

    /// <summary>
    /// Same three-row pattern as Get_LineState, with rows 226, 225 and 224.
    /// </summary>
    public static int Get_FBGroupJoin {
        get {
            if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 226).value;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 225).value;
            }else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 224).value;
            }
        }

    }
    /// <summary>
    /// Same pattern again with rows 229, 228 and 227.
    /// </summary>
    public static int Get_IsOpenJoinIg {
        get {
            if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 229).value;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 228).value;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 227).value;
            }

        }
    }



    /// <summary>
    ///  服務端推播Url.設定
    /// </summary>
    public static string GetNewRolePushUrl {
        // All editions share row 158 and differ only by column: str_asia for SE_AsiaOnlyA, str_jp
        // for JpOnlyJ, str otherwise; here an edition's value lives in a column, not in a separate
        // row as in Get_LineState.
        get {
            if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 158).str_asia;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 158).str_jp;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 158).str;
            }
        }
    }

    /// <summary>
    /// The plain inverse of FunctionStatusForReview.isOfficial_Vse; it does not read the edition
    /// flags.
    /// </summary>
    public static bool isJpForTest {
        get {
            if (FunctionStatusForReview.isOfficial_Vse) {
                return false;
            } else {
                return true;
            }
        }
    }
    /// <summary>
    /// Whole hours chosen by edition; TwOnly and TwOnlyR both give 8, which is also the result when
    /// no flag is set.
    /// </summary>
    public static int Get_TimeZoneHour {
        get {
            if (isVersion_TwOnly) {
                return 8;
            } else if (isVersion_TwOnlyR) {
                return 8;
            } else if (isVersion_SE_AsiaOnlyA) {
                return 7;
            } else if (isVersion_JpOnlyJ) {
                return 9;
            }
            return 8;
        }
    }

    public static bool Get_AccountLinkState {
        get {
            if (isVersion_TwOnly) {
                return false;
            } else if (isVersion_TwOnlyR) {
                return false;
            } else if (isVersion_SE_AsiaOnlyA) {
                return false;
            } else if (isVersion_JpOnlyJ) {
                return true;
            }
            return false;
        }
    }
    public static bool IsShow_AccountInfo_NowLogin
    {
        get
        {
            if (isVersion_TwOnly) {
                return true;
            } else if (isVersion_TwOnlyR) {
                return true;
            } else if (isVersion_SE_AsiaOnlyA) {
                return false;
            } else if (isVersion_JpOnlyJ) {
                return false;
            }
            return false;
        }
    }
    public static bool Get_BindingUIState {
        get {
            if (isVersion_TwOnly) {
                return true;
            } else if (isVersion_TwOnlyR) {
                return true;
            } else if (isVersion_SE_AsiaOnlyA) {
                return false;
            } else if (isVersion_JpOnlyJ) {
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// Row 193 for every edition; JpOnlyJ reads str_jp, all others str.
    /// </summary>
    public static string GetURL_LineAt {
        get {
            if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 193).str_jp;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 193).str;
            }
        }
    }
    /// <summary>
    /// Row 204, str column, with no edition check.
    /// </summary>
    public static string GetURL_Instagram {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 204).str;
        }
    }
    /// <summary>
    /// Row 200 throughout; TwOnly, TwOnlyR and the fallback read str, SE_AsiaOnlyA reads str_asia,
    /// JpOnlyJ reads str_jp.
    /// </summary>
    public static string GetLoginRewardRoleAssetID {
        get {
            if (isVersion_TwOnly) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 200).str;
            } else if (isVersion_TwOnlyR) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 200).str;
            } else if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 200).str_asia;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 200).str_jp;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 200).str;
            }
        }
    }
    /// <summary>
    /// Integer value from row 201 for TwOnlyR and the fallback, 203 for SE_AsiaOnlyA, 202 for
    /// JpOnlyJ.
    /// </summary>
    public static int TeachingCeremonyQuestID {
        get {
            if (isVersion_TwOnlyR) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 201).value;
            } else if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 203).value;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 202).value;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 201).value;
            }
        }
    }
    /// <summary>
    /// True for every edition except JpOnlyJ; isShowServerTime below makes the same split.
    /// </summary>
    public static bool isShowFriendInvateCode {
        get {
            if (isVersion_TwOnlyR) {
                return true;
            } else if (isVersion_SE_AsiaOnlyA) {
                return true;
            } else if (isVersion_JpOnlyJ) {
                return false;
            } else {
                return true;
            }
        }
    }
    public static bool isShowServerTime {
        get {
            if (isVersion_TwOnlyR) {
                return true;
            } else if (isVersion_SE_AsiaOnlyA) {
                return true;
            } else if (isVersion_JpOnlyJ) {
                return false;
            }
            else {
                return true;
            }
        }
    }
    /// <summary>
    /// Row 154 for TwOnlyR and the fallback, 207 for SE_AsiaOnlyA, 206 for JpOnlyJ.
    /// </summary>
    public static int GetFirstIAPRewardID {
        get {
            if (isVersion_TwOnlyR) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 154).value;
            } else if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 207).value;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 206).value;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 154).value;
            }
        }
    }
    /// <summary>
    /// Returns the text of row 208's str column for every edition, not a bool.
    /// </summary>
    public static string isMyCardUrl {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 208).str;
        }
    }
    /// <summary>
    /// Both checks compare against ChannelType(), so with it fixed to GooglePlay,
    /// IsChannel_GoogleStore is true and IsChannel_AppleStore false.
    /// </summary>
    public static bool IsChannel_GoogleStore() {
        return ChannelType() == eChannelType.GooglePlay;
    }
    public static bool IsChannel_AppleStore() {
        return ChannelType() == eChannelType.AppleStore;
    }

    /// <summary>
    /// Rows 214, 213 and 212 for SE_AsiaOnlyA, JpOnlyJ and the rest, str column; isFiveStarItemBox
    /// mirrors it with 217, 216 and 215 and the value column.
    /// </summary>
    public static string isFiveStarUrl() {
        if (isVersion_SE_AsiaOnlyA) {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 214).str;
        } else if (isVersion_JpOnlyJ) {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 213).str;
        } else {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 212).str;
        }
    }
    public static int isFiveStarItemBox() {
        if (isVersion_SE_AsiaOnlyA) {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 217).value;
        } else if (isVersion_JpOnlyJ) {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 216).value;
        } else {
            return  Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 215).value;
        }
    }

    /// <summary>
    /// False only for TwOnlyR, the edition currently set, so this returns false; every other case
    /// returns true.
    /// </summary>
    public static bool isNotifcationState {
        get {
            if (isVersion_TwOnlyR) {
                return false;
            } else if (isVersion_SE_AsiaOnlyA) {
                return true;
            } else if (isVersion_JpOnlyJ) {
                return true;
            } else {
                return true;
            }
        }
    }

    /// <summary>
    /// Row 230 with the column chosen by edition, in the same way as GetNewRolePushUrl.
    /// </summary>
    public static string isFBJoinUrl {
        get {
            if (isVersion_SE_AsiaOnlyA) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 230).str_asia;
            } else if (isVersion_JpOnlyJ) {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 230).str_jp;
            } else {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 230).str;
            }
        }
    }

    /// <summary>
    /// Rows 233 to 236 hold one integer and three strings, read with no edition check.
    /// </summary>
    public static int GetHami_SendTime {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 233).value;
        }
    }


    public static string Get_HamiUrl {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 234).str;
        }
    }
    public static string Get_HamiAppID {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 235).str;
        }
    }
    public static string Get_Hami_Post {
        get {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 236).str;
        }
    }
    #endregion

    #region 合併自RPS_ProjectSettings

    /// <summary>
    /// Public mutable statics; the values here are only their starting state, and any code may
    /// change them at run time.
    /// </summary>
    public static bool isNotifyNewVersion_FromServer = false;

    public static bool is_YimoBattle_enable = true;
    public static bool is_WuDouPVP_enable = true;
    public static bool is_IOSHami_enable = false;
    public static bool is_AndroidHami_enable = true;
    public static bool is_HamiTest_enable = false;


    /// <summary>
    /// enus and jajp get their own limits from RPS_Const; every other language, zhtw included, gets
    /// Player_Name_Length_Limit. The check runs on each read, so it follows language changes.
    /// </summary>
    public static int Get_Player_Name_Length_Limit
    {
        get
        {
            if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.enus)
            {
                return RPS_Const.Player_Name_Length_Limit_En;
            }
            else if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.jajp)
            {
                return RPS_Const.Player_Name_Length_Limit_Jp;
            }
            return RPS_Const.Player_Name_Length_Limit;
        }
    }
    #endregion

    public static bool QAUiMode = false;
    /// <summary>
    /// Holds only the scheme name, with no colon or slashes.
    /// </summary>
    public static string UrlDeeplinkScheme = "t12kdeeplinkscheme";

    #region temp隨時註解捨棄

    public static bool IsOfficelState = false;
    #endregion
}
