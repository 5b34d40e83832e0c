/*
 * Places a set of transforms on a circle in the XY plane by solving each one's x from its current
 * y, so they trace an arc as something else moves them vertically. The radius is the XY distance
 * from LengthTarget to CircleCenter, cached by RecountLength. Start measures it, picks the
 * right-hand or left-hand solver by IsLeftSide and applies it once. After that the solver runs
 * from the scroll callback, from Update while IsKeepUpdate is set, or from the context-menu
 * commands.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CircleListPosition : MonoBehaviour
{
    [TooltipAttribute("計算距離用物件")]
    public Transform LengthTarget;
    [TooltipAttribute("中心點")]
    public Transform CircleCenter;
    [TooltipAttribute("需要被重新設定位置的物件")]
    public Transform[] CircleObject;

    /// <summary>
    /// The cached radius is written only by RecountLength, so it keeps its Start value unless
    /// NeedUpdateLengthRealTime is set or a context-menu command runs.
    /// </summary>
    private double length_z;

    [TooltipAttribute("需要即時更新長度(因為動畫或其他原因，在建立後長度會變動則需要")]
    public bool NeedUpdateLengthRealTime;

    [TooltipAttribute("是否為左邊(未勾選為右邊")]
    public bool IsLeftSide;

    /// <summary>
    /// Stays null when CircleObject is null or empty, which makes Update and
    /// OnScrollViewValueChanged do nothing.
    /// </summary>
    Action<Vector2> scrollEvent;

    [NonSerialized]
    public bool IsKeepUpdate;

    // Use this for initialization
    void Start()
    {
        //計算半徑
        RecountLength();
        if (CircleObject != null && CircleObject.Length > 0)
        {
            if (IsLeftSide)
            {
                scrollEvent = OnScrollViewValueChangedInLeft;
                scrollEvent(Vector2.zero);
            }
            else
            {
                scrollEvent = OnScrollViewValueChangedInRight;
                scrollEvent(Vector2.zero);
            }
        }
    }

    void Update()
    {
        if(scrollEvent == null)
        {
            return;
        }
        if (IsKeepUpdate == false)
        {
            return;
        }
        scrollEvent(Vector2.zero);
    }

    /// <summary>
    /// Only x and y are used, so a z offset between target and center does not change the radius.
    /// </summary>
    double RecountLength()
    {
        length_z = Math.Sqrt( Math.Abs( Math.Pow(LengthTarget.position.x - CircleCenter.position.x, 2) + Math.Pow(LengthTarget.position.y - CircleCenter.position.y, 2)));
        return length_z;
    }

    /// <summary>
    /// Both context-menu commands force a side regardless of IsLeftSide and re-measure the radius
    /// first.
    /// </summary>
    [ContextMenu("重算位置右邊")]
    public void ReCountPositionRight()
    {
        RecountLength();
        OnScrollViewValueChangedInRight(Vector2.zero);
    }

    [ContextMenu("重算位置左邊")]
    public void ReCountPositionLeft()
    {
        RecountLength();
        OnScrollViewValueChangedInLeft(Vector2.zero);
    }

    public void OnScrollViewValueChanged(Vector2 scrollVector)
    {
        if(scrollEvent == null)
        {
            return;
        }
        scrollEvent(scrollVector);
    }

    public void OnScrollViewValueChangedInRight(Vector2 scrollVector)
    {
        if (NeedUpdateLengthRealTime)
        {
            RecountLength();
        }
        double _powLength = Math.Pow(length_z, 2);
        foreach (Transform _circleObject in CircleObject)
        {
            double _powObjectY = Math.Pow(_circleObject.transform.position.y - CircleCenter.position.y, 2);
            // The x offset is sqrt(r² - dy²): with radius 5 and an object 3 above the center, it
            // lands at center.x + 4. When dy exceeds the radius, Abs flips the negative
            // difference, so x stays finite.
            double _objectX = Math.Sqrt(Math.Abs(_powLength - _powObjectY)) + CircleCenter.position.x;
            _circleObject.transform.position = new Vector3((float)_objectX, _circleObject.transform.position.y, _circleObject.transform.position.z);
        }
    }

    public void OnScrollViewValueChangedInLeft(Vector2 scrollVector)
    {
        if (NeedUpdateLengthRealTime)
        {
            RecountLength();
        }
        double _length = Math.Pow(length_z, 2);
        foreach (Transform _circleObject in CircleObject)
        {
            double _powObjectY = Math.Pow(_circleObject.transform.position.y - CircleCenter.position.y, 2);
            // This mirrors the right-hand solver by subtracting the same offset, so radius 5 and
            // dy 3 give center.x - 4.
            double _objectX = CircleCenter.position.x - Math.Sqrt(Math.Abs(_length - _powObjectY));
            _circleObject.transform.position = new Vector3((float)_objectX, _circleObject.transform.position.y, _circleObject.transform.position.z);
        }
    }
}
