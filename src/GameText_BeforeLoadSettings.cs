/*
 * Supplies the fixed interface texts used before the main settings load, such as soft-update
 * prompts, login and binding messages, permission requests, data-transfer dialogs and connection
 * errors. Each public property holds one literal source text and hands it to Convt on every read.
 * Convt runs the text through LanguageModule's conversion and then through
 * Utility.GetTextByNewLineSymbol. Nothing is cached, so each read returns whatever those two calls
 * produce at that moment. Texts holding {0} or {1} are format strings that the caller fills with
 * string.Format.
 */
using UnityEngine;

/// <summary>
/// Every member shown is static and the class keeps no state of its own, so its texts are read
/// without an instance.
/// </summary>
public class GameText_BeforeLoadSettings 
{
    /// <summary>
    /// The empty public constructor allows instances to be made, but no member shown needs one.
    /// </summary>
    public GameText_BeforeLoadSettings() {}
    
    /// <summary>
    /// Shared path for every text here: it converts the source text first and only then applies the
    /// newline handling, so the newline step sees the converted text rather than the source. It
    /// returns whatever Utility.GetTextByNewLineSymbol returns.
    /// </summary>
    public static string Convt(string iOrgStr)
    {
		// Reassigning the parameter leaves the caller's string untouched; the converted text
		// replaces it before the newline step runs.
		iOrgStr = LanguageModule.ConvertToTargetLanguage_WhenPermission(iOrgStr);
        // Many texts below mark break points with '#', from the long soft-update prompts to the
        // two-word button labels. This call receives them only after conversion, so the marks it
        // sees are the ones left in the converted text.
        return (Utility.GetTextByNewLineSymbol(iOrgStr));
    }

    /// <summary>
    /// Each getter runs Convt anew on every read; a caller that stores the returned string keeps
    /// the text as it was converted at that time.
    /// </summary>
    public static string softUpdate_Title {
        get {
            return (Convt("軟更新資訊"));
        }
    }

    public static string softUpdate_UnZipping {
        get {
            // English source strings such as this one and "Touch To Start" go through the same
            // conversion as the Chinese texts, so they also depend on LanguageModule's result.
            return (Convt("Unzipping...."));
        }
    }

    /// <summary>
    /// Format string with one slot: {0} is the download size that the caller supplies, shown inside
    /// Unity rich-text color tags. The Wi-Fi and mobile-network prompts differ only in their second
    /// part and share the same slot.
    /// </summary>
    public static string softUpdate_content_Wifi {
        get {
            return (Convt("遊戲資源有新版本#當前使用WIFI不造成流量費用#是否下載遊戲檔案?#<color=red>檔案大小：{0}</color>"));
        }
    }

    /// <summary>
    /// Mobile-network counterpart of the Wi-Fi prompt above; the caller picks between the two and
    /// passes the same {0} size argument.
    /// </summary>
    public static string softUpdate_content_3G {
        get {
            return (Convt("遊戲資源有新版本#當前使用行動網路可能會需要支付流量費用#是否下載遊戲檔案?#<color=red>檔案大小：{0}</color>"));
        }
    }

    public static string softUpdate_btn_wait {
        get {
            return (Convt("稍後"));
        }
    }

    public static string softUpdate_btn_okRightNow {
        get {
            return (Convt("立即下載"));
        }
    }

    /// <summary>
    /// Two slots: {0} for progress so far and {1} for the total. Formatting with 3 and 10 yields "3
    /// / 10" at the end, provided the converted text keeps both placeholders.
    /// </summary>
    public static string softUpdate_content_DownLoading {
        get {
            return (Convt("檔案下載中  總進度： {0} / {1}"));
        }
    }

    public static string loadAssetRow_content_Loading {
        get {
            return (Convt("檔案清單讀取中... .. ."));
        }
    }

    /// <summary>
    /// Same source text as prepare_data_please_wait, so changing one does not change the other.
    /// </summary>
    public static string loadSettings_content_Loading {
        get {
            return (Convt("正在努力準備檔案，請稍等一下~"));
        }
    }

    /// <summary>
    /// Same source text as login_Title; the two are read separately and must be edited together to
    /// stay alike.
    /// </summary>
    public static string login_bindingTitle
    {
        get {
            return (Convt("系統資訊"));
        }
    }
    public static string login_DeleteGusetAccount
    {
        get
        {
            return (Convt("確定刪除訪客帳號?"));
        }
    }

	public static string Find_new_version
	{
		get {
			return (Convt("偵測到新版本，是否前往更新?"));
		}
	}

    /// <summary>
    /// {0} is a single caller-filled slot inside the sentence; login_content_Cant_bindingCover
    /// below uses the same single slot.
    /// </summary>
    public static string login_content_bindingCopy
    {
        get {
            return (Convt("是否確定「綁定」{0}帳號？"));
        }
    }

    public static string login_content_Cant_bindingCover
    {
        get {
            return (Convt("特別提醒！此{0}帳號已有進度，無法執行榜定動作"));
        }
    }

    public static string login_binding_btn_Copy
    {
        get {
            return (Convt("綁定"));
        }
    }

    /// <summary>
    /// Same source text as cancel_text further down.
    /// </summary>
    public static string login_binding_btn_Cancel
    {
        get {
            return (Convt("取消"));
        }
    }

    /*------------------- 線上測試用 -------------------*/
    public static string login_content_connectError
    {
        get
        {
            return (Convt("網路不太穩定"));
        }
    }
    public static string login_message_data_error
    {
        get
        {
            return (Convt("資料有誤"));
        }
    }    
    public static string login_Title
    {
        get
        {
            return (Convt("系統資訊"));
        }
    }    
    public static string login_message_login_error
    {
        get
        {
            return (Convt("登入失敗"));
        }
    }
    public static string login_message_binding_error
    {
        get
        {
            return (Convt("綁定失敗"));
        }
    }
    public static string login_message_binding_accountExist_error
    {
        get
        {
            return (Convt("該社群帳號已經綁定過，綁定失敗"));
        }
    }
    /*------------------- 線上測試用 -------------------*/


    public static string login_message_Network_error
    {
        get
        {
            return (Convt("網路不太穩定，現在為您進行重新連線！"));
        }
    }
    public static string connectError
    {
        get
        {
            return (Convt("斷線，確認後重新登入遊戲"));
        }
    }
    /// <summary>
    /// The numeric suffixes on these connection-error texts exist only in the names. Nothing here
    /// maps a code to a text, so callers choose the property themselves.
    /// </summary>
    public static string connectError_97
    {
        get
        {
            return (Convt("4G/Wifi連線不穩，請勇者大人確認一下連線噢！"));
        }
    }

    public static string connectError_99004
    {
        get
        {
            return (Convt("目前元素大陸人潮眾多，如果暫時連不進#可以到LINE@跟柔伊聊天唷！"));
        }
    }

    public static string connectError_104
    {
        get
        {
            return (Convt("目前網路不穩斷線了，請按「確認」重新登入。"));
        }
    }

    public static string connectError_99
    {
        get
        {
            return (Convt("目前元素大陸排隊進入中，已幫您優先排隊。#請按「確認」重新嘗試連線。"));
        }
    }


    public static string login_message_Email_format_error
    {
        get
        {
            return (Convt("email格式錯誤"));
        }
    }
    public static string login_message_TeldatiaAccPw_diff_error
    {
        get
        {            
            return (Convt("新密碼及確認密碼欄位輸入的值不相同"));
        }
    }
    public static string login_message_Pw_Length_error
    {
        get
        {            
            return (Convt("密碼長度不足4"));
        }
    }

    public static string login_message_NO_Acc_or_Pw_error
    {
        get
        {
            return (Convt("Auer帳號不存在，需註冊帳號，或者密碼錯誤"));
        }
    }

    public static string change_password_error
    {
        get
        {
            return (Convt("Auer帳號，密碼變更失敗"));
        }
    }
    public static string change_password_Success
    {
        get
        {
            return (Convt("修改成功"));
        }
    }

    public static string login_message_createTeldatiaAcc_error
    {
        get
        {                        
            // Stores the converted text in a local before returning it; the result is the same as
            // returning Convt directly.
            string sss = Convt("建立Auer帳號錯誤");
            return (sss);
        }
    }

    public static string login_message_createTeldatiaAcc_Success
    {
        get
        {
            return (Convt("建立成功"));
        }
    }

    public static string login_message_agree
    {
        get
        {
            return (Convt("同意"));
        }
    }
    public static string login_message_not_agree
    {
        get
        {
            return (Convt("不同意"));
        }
    }

    public static string ask_permission_message
    {
        get
        {
            // The permission texts return Convt without parentheses, which gives the same result
            // as the other getters.
            return Convt("為了下載及存儲遊戲數據 需獲取您手機媒體庫的權限");
        }
    }

    public static string ask_permission_ok
    {
        get
        {
            return Convt("確定");
        }
    }

    public static string ask_permission_ask_deny
    {
        get
        {
            return Convt("若您拒絕授權，可能會影響遊戲數據的下載和保存 您仍要拒絕授權嗎？");
        }
    }

    public static string ask_permission_reset
    {
        get
        {
            return Convt("重新請求");
        }
    }

    public static string ask_permission_goto_setting_message
    {
        get
        {
            return Convt("可在app信息頁面重置授權");
        }
    }

    public static string ask_permission_goto_setting
    {
        get
        {
            return Convt("至app信息頁面");
        }
    }

    public static string ask_contract_title_vector
    {
        get
        {
            return Convt("Vector服務利用規約");
        }
    }

    public static string ask_contract_title
    {
        get
        {
            return Convt("會員條款與管理規章");
        }
    }

    public static string plz_chooseAccountType
    {
        get
        {            
            return (Convt("請選擇要切換的帳號"));
        }
    }





    public static string warning_hight_charge_title1
    {
        get
        {
            return (Convt("請注意"));
        }
    }

    public static string warning_hight_charge_text1
    {
        get
        {
            return (Convt("該遊戲基本免費，遊戲內有收費鑽石出售，請按各自實際情況按需購買"));
        }
    }

    public static string warning_hight_charge_title2
    {
        get
        {
            return (Convt("未成年玩家（未滿20歲）"));
        }
    }

    public static string warning_hight_charge_text2
    {
        get
        {
            return (Convt("請在購買鑽石前一定徵得父母的許可"));
        }
    }





    public static string join_do_title
    {
        get
        {

            return (Convt("引繼設定密碼"));
        }
    }
    
    public static string join_do_back
    {
        get
        {
            return (Convt("恢復數據"));
        }
    }
    
    public static string join_do_enter_id
    {
        get
        {
            return (Convt("請輸入ID..."));
        }
    }
    
    public static string join_do_enter_password
    {
        get
        {
            return (Convt("請輸入密碼..."));
        }
    }

    /// <summary>
    /// Short labels such as this one and switch_account carry a '#' between their two words and are
    /// handed to the newline step like the longer messages.
    /// </summary>
    public static string guestLogin
    {
        get
        {
            return (Convt("訪客#登入"));
        }
    }
    
    public static string join_do_attention
    {
        get
        {
            return (Convt("恢復數據的話，目前終端上保存的數據就會被覆蓋消失，請注意!"));
        }
    }

    public static string join_do_recover
    {
        get
        {
            return (Convt("還原"));
        }
    }
    
    public static string join_do_recover_data
    {
        get
        {
            return (Convt("還原數據"));
        }
    }
    

    public static string join_do_recover_attention
    {
        get
        {
            return (Convt("還原數據的話，目前終端上保存的數據就會被覆蓋消失，請注意!"));
        }
    }

    public static string join_do_recover_ask
    {
        get
        {
            return (Convt("真的要還原數據嗎?"));
        }
    }

    /// <summary>
    /// General-purpose labels; cancel_text shares its source text with login_binding_btn_Cancel.
    /// </summary>
    public static string confirm_text
    {
        get
        {
            return (Convt("確認"));
        }
    }

    public static string cancel_text
    {
        get
        {
            return (Convt("取消"));
        }
    }

    public static string join_do_finished
    {
        get
        {
            return (Convt("數據引繼結束"));
        }
    }
    
    public static string join_do_finished_message
    {
        get
        {
            return (Convt("引繼後，引繼密碼將無效#推舉再次設置引繼用密碼"));
        }
    }
    
    public static string join_do_failed
    {
        get
        {
            return (Convt("數據引繼失敗"));
        }
    }
    
    public static string join_do_failed_message
    {
        get
        {
            return (Convt("數據引繼失敗，請重新輸入"));
        }
    }

    public static string waiting_loading
    {
        get
        {
            return (Convt("載入中"));
        }
    }

    public static string switch_account
    {
        get
        {
            return (Convt("切換#帳號"));
        }
    }

    public static string switch_language
    {
        get
        {
            return (Convt("切換#語系"));
        }
    }

    public static string show_OP
    {
        get
        {
            return (Convt("OP"));
        }
    }

    public static string join_do
    {
        get
        {
            return (Convt("數據#引繼"));
        }
    }

    public static string touch_to_start
    {
        get
        {
            return (Convt("Touch To Start"));
        }
    }

    /// <summary>
    /// Identical source text to loadSettings_content_Loading.
    /// </summary>
    public static string prepare_data_please_wait
    {
        get
        {
            return (Convt("正在努力準備檔案，請稍等一下~"));
        }
    }

    public static string login_message_title
    {
        get
        {
            return (Convt("遊戲公告"));
        }
    }

    public static string login_enter_game
    {
        get
        {
            return (Convt("進入遊戲"));
        }
    }

    public static string login_back
    {
        get
        {
            return (Convt("返回"));
        }
    }

    public static string prepare_connect
    {
        get
        {
            return (Convt("連線中...請稍候"));
        }
    }

    public static string restart_game
    {
        get
        {
            return (Convt("重新連線"));
        }
    }

    public static string close_game
    {
        get
        {
            return (Convt("關閉遊戲"));
        }
    }


}
