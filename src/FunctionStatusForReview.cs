using UnityEngine;

public static class FunctionStatusForReview
{
	public static bool isVipSystem {get; set;} //是否顯示VIP系統 true:可查看 false:不可查看
	public static bool isStoreExchangeCode {get; set;} //是否顯示序號兌換 true:可查看 false:不可查看
	public static bool isAssessment {get; set;} = false; //是否顯示問卷 true:可查看 false:不可查看
	public static bool isHomepageAnnouncement {get; set;} //是否顯示首頁橫幅公告 true:可查看 false:不可查看

	public static bool isVisitCodeOpen {get; set;} //是否開放訪客序號 true:可查看 false:不可查看

	public static bool isFBShare_Open {get; set;} = false; //是否開放FB分享 true:可查看 false:不可查看
	
	public static bool isWebView_Switch {get; set;} = false; //是否覆寫webview跳轉 true:可查看 false:不可查看
	
	public static bool isAllWeb_Switch {get; set;} = false; //是否覆寫webview跳轉 true:可查看 false:不可查看

	/// <summary>
	/// These two are plain fields, not properties, and default to on.
	/// </summary>
	public static bool isUDP_log_PVE_enable = true;//日服要求關閉 pve udp log
	
	public static bool isUDP_log_notPVE_enable = true;//日服要求關閉 pve udp log

	public static bool isOfficial_Vse = true;

	public static bool isAskGiveFiveStar {get; set;} = false; // 邀請給分-五顆星
	
	public static bool isShowBahamutBtn {get; set;} = false; // 是否可用巴哈姆特按鈕
	
	public static bool isAskGiveFiveStarByItemBox {get; set;} = false; // 取得外掛禮物包前檢查邀請給分-五顆星是否為true跳出詢問視窗
}
