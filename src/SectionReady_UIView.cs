/*
 * A user interface view that takes part in the MainUIBase lifecycle but leaves every hook empty,
 * so creation, updates, messages, Esc and forced close do nothing here.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SectionReady_UIView : MainUIBase {
	public SectionReady_UIView() {
	}

	public override void OnCreateUISend(params object[] iObject) {
	}

	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) {
	}

	public override void OnEscKeyCalled() { // 當 Esc被呼叫的時做什麼處理 (沒有實作什麼都不會發生)
	}

	public override void OnUIMessage(params object[] iObject) { // 從另一個 mUI傳送來的訊息
	}

	public override void OnDirectlyCloseThisUI() {// 當這個 UI被強制消除時做什麼
	}
}
