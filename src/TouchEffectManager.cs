/*
 * Shows particle effects under fingers on touch screens: a burst where a touch begins, and a trail
 * that follows each finger until it lifts. Awake fetches both template objects, Start turns each
 * into a fixed pool of MaxCount particle systems, and Update routes every touch by phase to the
 * begin, move and end handlers. Tap bursts reuse any stopped system, while trails are handed out
 * round-robin and tracked per finger ID in touchIndex. StartTouchEffects and CloseTouchEffects
 * switch the whole behaviour on and off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// △--點擊後會有露滾出霢效果，分成拉曳的露滾特效及的點擊的漣源特效
/// </summary>
public class TouchEffectManager : MainUIBase
{
    /// <summary>
    /// Next trail slot to hand out; wraps to 0 after MaxCount - 1.
    /// </summary>
    int nowIndex = 0;
    bool isMouseDown = false;
    /// <summary>
    /// While false, Update ignores all touches.
    /// </summary>
    bool activation = true;
    /// <summary>
    /// △--池子容量--△
    /// </summary>
    public int MaxCount = 5;
    /// <summary>
    /// △--點擊特效--△
    /// </summary>
    [Tooltip("點擊特效")]
    public GameObject TouchEffectObject;
    /// <summary>
    /// △--拖曳特效--△
    /// </summary>
    [Tooltip("拖曳特效")]
    public GameObject TraipseEffectObject;
    /// <summary>
    /// △--點擊特效陣列--△
    /// </summary>
    ParticleSystem[] TouchEffectPool;
    /// <summary>
    /// △--拖曳特效陣列--△
    /// </summary>
    ParticleSystem[] TraipseEffectPool;
    /// <summary>
    /// △--特效的Key值--△
    /// </summary>
    Dictionary<int, ParticleSystem> touchIndex = new Dictionary<int, ParticleSystem>();
    /// <summary>
    /// △--UI初始化結束時會傳送指令--△
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {

    }
    /// <summary>
    /// △--UI初始化完成後會呼叫--△
    /// </summary>
    /// <param name="iDestroyUIClassType"></param>
    /// <param name="iObject"></param>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {

    }
    /// <summary>
    /// △--按下ESC鍵會呼叫--△
    /// </summary>
    public override void OnEscKeyCalled()
    {

    }
    /// <summary>
    /// △--當收到UCUIMessage會呼叫--△
    /// </summary>
    /// <param name="iObject"></param>
    public override void OnUIMessage(params object[] iObject)
    {

    }
    /// <summary>
    /// △--當收到關閉當前UI時呼叫--△
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// △--遊戲初始化時呼叫--△
    /// </summary>
    private void Awake()
    {
        // The templates come from child objects found by GetGO, and each template itself becomes
        // slot 0 of its pool.
        TouchEffectObject = GetGO("EffectObject2");
        TraipseEffectObject = GetGO("EffectObject3");
    }

    /// <summary>
    /// △--遊戲啟動時呼叫--△
    /// </summary>
    private void Start()
    {
        if (null == TouchEffectPool)
        {
            TouchEffectPool = CreateEffectPool(TouchEffectObject, MaxCount,false);
        }
        if (null == TraipseEffectPool)
        {
            TraipseEffectPool = CreateEffectPool(TraipseEffectObject, MaxCount);
        }
        UIInitEnd();
    }
    /// <summary>
    /// △--遊戲更新時呼叫--△
    /// </summary>
    void Update()
    {
        if (!activation)
        {
            return;
        }
        // A null trail pool means its template had no ParticleSystem, and touches are then ignored
        // entirely.
        if (null == TraipseEffectPool)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            foreach (var t in Input.touches)
            {
                // Stationary fingers are treated like moving ones, so the trail holds its
                // position, and an untracked finger still gets a trail.
                switch (t.phase)
                {
                    case TouchPhase.Began:
                        BeganTouch(t);
                        break;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        TouchMoveAndStay(t);
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        EndTouch(t);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// △--產生特效池的方法--△
    /// </summary>
    /// <param name="_object">模板物件</param>
    /// <param name="_count">池子容量</param>
    /// <returns>粒子系統陣列型別</returns>
    ParticleSystem[] CreateEffectPool(GameObject _object,int _count,bool isEmission=true)
    {
      
        // Slot 0 is the template itself and the rest are clones, so a pool of 5 holds the template
        // plus 4 copies.
        ParticleSystem[] _ps = new ParticleSystem[_count];
        ParticleSystem _firstParticle = _object.GetComponent<ParticleSystem>();
        if (null == _firstParticle)
        {
            return null;
        }
        // The template is deactivated and its emission set before cloning, so every clone starts
        // inactive with the same emission state. The flag is inverted: the tap pool (isEmission
        // false) emits, while the trail pool starts with emission off until BeganTouch turns it
        // on.
        _object.SetActive(false);
        _firstParticle.enableEmission = !isEmission;
        _ps[0] = _firstParticle;
        for (int i = 1; i < _count; i++)
        {
            GameObject _effect = GameObject.Instantiate(_object, GetGO("Main").transform);
            _ps[i] = _effect.GetComponent<ParticleSystem>(); 
        }

        return _ps;
    }
    /// <summary>
    /// △--開始觸碰的方法--△
    /// </summary>
    /// <param name="_touch"></param>
    void BeganTouch(Touch _touch)
    {
        ParticleSystem ps ,particle;
        Vector3 pos = Singleton<CameraModule>.Ins.Camera2D.ScreenToWorldPoint(_touch.position);
        // The world point is moved 100 units along z; TouchMoveAndStay applies the same offset.
        pos = new Vector3(pos.x, pos.y, pos.z + 100);
        // A burst reuses the first stopped system, so when all of them are still playing, no burst
        // is shown.
        particle = TouchEffectPool.FirstOrDefault(x => x.isStopped);
        if(particle != null)
        {
            particle.transform.position = pos;
            // Deactivating and then reactivating the object is what starts the burst again here;
            // no Play call is made.
            particle.gameObject.SetActive(false);
            particle.gameObject.SetActive(true);
        }
        if(!touchIndex.TryGetValue(_touch.fingerId, out ps))
        {
            // Trails are assigned round-robin whether or not the slot is in use. With MaxCount 5,
            // fingers get slots 0, 1, 2, 3 and 4, and a sixth finger gets slot 0 again, sharing it
            // with the finger already mapped there.
            ps = TraipseEffectPool[nowIndex];
            if (null != ps)
            {
                touchIndex.Add(_touch.fingerId, ps);
                if(nowIndex>= MaxCount-1)
                {
                    nowIndex = 0;
                }
                else
                {
                    nowIndex++;
                }
                ps.gameObject.SetActive(false);
                ps.transform.position = pos;
                ps.gameObject.SetActive(true);
                // Emission is switched on only after the object is reactivated at the touch point,
                // so the trail starts there.
                ps.enableEmission = true;
            }
        }
    }
    /// <summary>
    /// △--觸碰移行方法--△
    /// </summary>
    /// <param name="_touch"></param>
    void TouchMoveAndStay(Touch _touch)
    {
            ParticleSystem ps;
            if(touchIndex.TryGetValue(_touch.fingerId,out ps))
            {
                Vector3 pos = Singleton<CameraModule>.Ins.Camera2D.ScreenToWorldPoint(_touch.position);
                pos = new Vector3(pos.x, pos.y, pos.z + 100);
                ps.transform.position = pos;
            }
            else
            {
                // A finger first seen in the moved or stationary phase is started here, which also
                // spawns a burst.
                BeganTouch(_touch);
            }
    }
    /// <summary>
    /// △--觸碰結束方法--△
    /// </summary>
    /// <param name="_touch"></param>
    void EndTouch(Touch _touch)
    {

        ParticleSystem ps;
         if(touchIndex.TryGetValue(_touch.fingerId,out ps))
        {
            // Stopping emission lets the particles already emitted fade out on their own. Removing
            // the mapping means the finger's next touch takes a new slot.
            ps.enableEmission = false;
            touchIndex.Remove(_touch.fingerId);
        }
        else
        {
            return;
        }
    }

    public void StartTouchEffects()
    {
        // Only reopens input handling; deactivated effects come back when the next touch
        // reactivates a slot.
        activation = true;
    }

    public void CloseTouchEffects()
    {
        // Every pooled object is deactivated but touchIndex keeps its entries, and while inactive,
        // Update does not process lifted fingers.
        activation = false;
        if (TraipseEffectPool != null)
        {
            for (int i = 0; i < TraipseEffectPool.LongLength; i++)
            {
                TraipseEffectPool[i].gameObject.SetActive(false);
            }
        }
        if (TouchEffectPool != null)
        {
            for (int i = 0; i < TouchEffectPool.Length; i++)
            {
                TouchEffectPool[i].gameObject.SetActive(false);
            }
        }
    }
}
