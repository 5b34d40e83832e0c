/*
 * Turns raw touches into gesture events after InitFingerInputEvent supplies a handler table;
 * Update runs TouchCtrl each frame, then advances the two timers. One touch fires T_Began, then
 * either moves StandardDistance for T_Slide, or stays down StandardTime to start holding, which
 * fires T_Holding each frame and T_HoldDone once KeepHoldTime passes NeedHoldTime. CallEvent runs
 * the handlers, then ClearData resets flags and timers, but only for ending events.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;
public class FingerInput : MonoBehaviour{bool isTouchStart = false;bool isStartHold = false;float TouchHoldTime;float KeepHoldTime;bool InieDone = false;Vector2 StartPosition = Vector2.zero;Vector2 NowPosition = Vector2.zero;float NeedHoldTime = 3;public float StandardTime = 0.3f;public float StandardDistance = 90;
    Dictionary<TouchType, System.Action> TouchType2Event = new Dictionary<TouchType, System.Action>();
    void Update(){if (!InieDone) {return; }TouchCtrl();if (isTouchStart) { TouchHoldTime +=Time.deltaTime; }if (isStartHold) { KeepHoldTime += Time.deltaTime; }}
    /// <summary>
    /// The hold branch is checked first, so once a touch has lasted StandardTime its phases are no
    /// longer read; lifting the finger is then caught by the zero-touch branch as T_Cancel.
    /// </summary>
    void TouchCtrl(){        if (Input.touchCount > 0 && TouchHoldTime >= StandardTime){HoldFinger();}else if (Input.touchCount == 1){TouchOneFinger(Input.GetTouch(0).phase);}else if (isStartHold && Input.touchCount == 0){CallEvent(TouchType.T_Cancel);}}
    void HoldFinger(){isStartHold = true;CallEvent(TouchType.T_Holding);if (KeepHoldTime > NeedHoldTime){CallEvent(TouchType.T_HoldDone);}}
    /// <summary>
    /// Ended resets state through ClearData without calling the T_Cancel handler, while Canceled
    /// does call it.
    /// </summary>
    void TouchOneFinger(TouchPhase phase){switch (phase){case TouchPhase.Began:isTouchStart = true;StartPosition = Input.GetTouch(0).position;NowPosition = Input.GetTouch(0).position;CallEvent(TouchType.T_Began);break;case TouchPhase.Moved:NowPosition = Input.GetTouch(0).position;CheckSlideDistance();break;case TouchPhase.Canceled:CallEvent(TouchType.T_Cancel);break;case TouchPhase.Ended:ClearData(TouchType.T_Cancel);break;}}
    void TouchTwoFinger()
    {
        if (!isTouchStart) { return; }
        CallEvent(TouchType.T_TwoFinger);
    }
    public float thisTime;public float thisDis;public SlideDirection thisDirection;
    /// <summary>
    /// Example: start (100,100) and now (160,180) give distance 100 &gt;= 90, so T_Slide fires with
    /// direction UP; the slide clears isTouchStart, so later moves of the same touch fire no more
    /// slides.
    /// </summary>
    void CheckSlideDistance(){if (!isTouchStart){return;}float tDis = Vector2.Distance(StartPosition, NowPosition);if (tDis >= StandardDistance){thisTime = TouchHoldTime;thisDis = tDis;thisDirection = CheckSlideDirection();CallEvent(TouchType.T_Slide);}}
    /// <summary>
    /// Ties where |x| equals |y|, including no movement at all, take the vertical branch, so a zero
    /// vector gives DOWN.
    /// </summary>
    SlideDirection CheckSlideDirection(){Vector2 tDirection = NowPosition - StartPosition;if (Mathf.Abs(tDirection.x) > Mathf.Abs(tDirection.y)){if (tDirection.x > 0){return SlideDirection.RIGHT;}else{return SlideDirection.LEFT;}}else{if (tDirection.y > 0){return SlideDirection.UP;}else{return SlideDirection.DOWN;}}}
    System.Action<SlideDirection> SlideEvent;public void InitFingerInputEvent(Dictionary<TouchType, System.Action> events, float ineedHoldTime = 0, System.Action<SlideDirection> slideEvent = null){TouchType2Event = events;NeedHoldTime = ineedHoldTime;SlideEvent = slideEvent;if (TouchType2Event.ContainsKey(TouchType.T_HoldDone) || TouchType2Event.ContainsKey(TouchType.T_Holding)){if (ineedHoldTime == 0){Debug.LogError("Need Send HoldTime To FingerInputSystem");}}InieDone = true;}
    void CallEvent(TouchType touchType){if (SlideEvent != null && touchType == TouchType.T_Slide){SlideEvent(CheckSlideDirection());}if (TouchType2Event.ContainsKey(touchType)){TouchType2Event[touchType]();}ClearData(touchType);}
    void ClearData(TouchType touchType){switch (touchType){case TouchType.T_HoldDone:case TouchType.T_Slide:case TouchType.T_TwoFinger:case TouchType.T_Cancel:
        isTouchStart = false;
        TouchHoldTime = 0;
        isStartHold = false;
        KeepHoldTime = 0;break;}}
    public void DestroyObj(){Destroy(this);}
}
