/*
 * Spawns tip popups over this UI element at random intervals. Each popup is an "Attack_Tip" prefab
 * placed at a random point inside this element's area and given a random line from the supplied
 * text list. Awake reads the interval bounds from settings and resolves this RectTransform's real
 * width and height; for stretched anchors this means walking up the parents through GetAnchor and
 * GetSizeDelta. SetPopUp supplies the texts and starts the timer, and Update compares the current
 * time with mNextPopUpTime each frame. StopPopUp and ResumePopUp toggle the timer without clearing
 * the texts, and the time comes from the battle clock or Time.time depending on the flag given to
 * SetPopUp.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class Yimo_AutoSetTip : SubUIBase
{
    #region MyRegion
    /// <summary>
    /// Values below 11 are fixed-point anchors. GetSizeDelta treats 11 and above as stretched, so
    /// any new fixed anchor must stay below 11.
    /// </summary>
    public enum ImageAnchor
    {
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,

        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,

        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8,

        StretchLeft = 11,
        StretchCenter = 12,
        StretchRight = 13,

        StretchTop = 14,
        StretchMiddle = 15,
        StretchBottom = 16,

        AllStretch = 21
    }
    #endregion


    private const string mPopUpObjName = "Attack_Tip";


    /// <summary>
    /// Holds the absolute time, on whichever clock mIsBattle selects, after which the next popup
    /// spawns.
    /// </summary>
    private float mNextPopUpTime = 0;
    private float mMinRandomTime = 1f;
    private float mMaxRandomTime = 1f;
    private bool mIsBattle = false;
    private bool mIsStart = false;

    private List<string> mPopUpContent = new List<string>();

    private float mRandomWidth = 1f;
    private float mRandomHeight = 1f;
    
    private void Awake()
    {
        // Settings hold milliseconds, so a value of 1500 becomes an interval bound of 1.5 seconds.
        mMinRandomTime = GetOtherSettingValue(eOtherSettings.YimoPopUp_MinRandomTime) / 1000f;
        mMaxRandomTime = GetOtherSettingValue(eOtherSettings.YimoPopUp_MaxRandomTime) / 1000f;
        mIsBattle = false;
        mIsStart = false;

        RectTransform tempT = GetComponent<RectTransform>();
        // The resolved size sets the spawn area. A size of 600 by 400 lets popups land up to 300
        // units left or right of the center and up to 200 up or down.
        Vector2 tempSizeDelta = GetSizeDelta(GetAnchor(tempT), tempT);
        mRandomWidth = tempSizeDelta.x;
        mRandomHeight = tempSizeDelta.y;
    }

    private Vector2 GetSizeDelta(ImageAnchor iAnchor, RectTransform iRectT)
    {
        if (iRectT == null)
            return Vector2.zero;


        Vector2 resoveVec2 = Vector2.zero;

       

        // For fixed anchors, sizeDelta is the element's actual size. For stretched axes it is only
        // the offset from the parent's size.
        if (iAnchor < ImageAnchor.StretchLeft)
        {
            resoveVec2 = iRectT.sizeDelta;
        }
        else
        {
            Vector2 tempSize = iRectT.sizeDelta;

            // With no parent there is nothing to add, so the raw sizeDelta is used.
            if (iRectT.parent == null)
            {
                resoveVec2 = tempSize;
            }
            else
            {
                
                ImageAnchor tempAnchor = ImageAnchor.MiddleCenter;
                RectTransform parentRectT = iRectT.parent.GetComponent<RectTransform>();
                Vector2 parentSizeDelta = Vector2.zero;
                

                tempAnchor = GetAnchor(parentRectT);
                // The recursion lets nested stretched parents resolve too. If the parent has no
                // RectTransform, GetAnchor logs an error and GetSizeDelta returns zero, so only
                // the child's own offset counts.
                parentSizeDelta = GetSizeDelta(tempAnchor, parentRectT);

                // These three anchors stretch horizontally. A parent 800 wide and a sizeDelta of
                // (-40, 100) give (760, 100).
                if(iAnchor == ImageAnchor.StretchBottom || iAnchor == ImageAnchor.StretchMiddle || iAnchor == ImageAnchor.StretchTop)
                {
                    resoveVec2 = new Vector2(parentSizeDelta.x + tempSize.x, tempSize.y);
                }
                else if(iAnchor == ImageAnchor.StretchLeft || iAnchor == ImageAnchor.StretchCenter || iAnchor == ImageAnchor.StretchRight)
                {
                    // These anchors stretch vertically, so only the height takes the parent's
                    // size.
                    resoveVec2 = new Vector2(tempSize.x, parentSizeDelta.y + tempSize.y);
                }
                else
                {
                    // This branch is reached for AllStretch, where both axes add the parent's
                    // size.
                    resoveVec2 = new Vector2(parentSizeDelta.x + tempSize.x, parentSizeDelta.y + tempSize.y);
                }
                
                
            }
        }


        return resoveVec2;
    }
    private ImageAnchor GetAnchor(RectTransform iRectT)
    {
        if (iRectT == null)
        {
            Debug.LogError("Image為空~!! 請檢察~!!");
            return ImageAnchor.MiddleCenter;
        }

        // Matching uses exact float equality against 0, 0.5 and 1. Any other anchor value falls
        // back to MiddleCenter, which makes GetSizeDelta use sizeDelta as the size.
        if (iRectT.anchorMin == iRectT.anchorMax)
        {

            if (iRectT.anchorMin.x == 0 && iRectT.anchorMin.y == 1)
            {
                //TopLeft
                return ImageAnchor.TopLeft;
            }
            if (iRectT.anchorMin.x == 0.5f && iRectT.anchorMin.y == 1)
            {
                //TopCenter
                return ImageAnchor.TopCenter;
            }
            if (iRectT.anchorMin.x == 1 && iRectT.anchorMin.y == 1)
            {
                //TopRight
                return ImageAnchor.TopRight;
            }

            if (iRectT.anchorMin.x == 0 && iRectT.anchorMin.y == 0.5f)
            {
                //MiddleLeft
                return ImageAnchor.MiddleLeft;
            }
            if (iRectT.anchorMin.x == 0.5f && iRectT.anchorMin.y == 0.5f)
            {
                //MiddleCenter
                return ImageAnchor.MiddleCenter;
            }
            if (iRectT.anchorMin.x == 1 && iRectT.anchorMin.y == 0.5f)
            {
                //MiddleRight
                return ImageAnchor.MiddleRight;
            }

            if (iRectT.anchorMin.x == 0 && iRectT.anchorMin.y == 0)
            {
                //BottomLeft
                return ImageAnchor.BottomLeft;
            }
            if (iRectT.anchorMin.x == 0.5f && iRectT.anchorMin.y == 0)
            {
                //BottomCenter
                return ImageAnchor.BottomCenter;
            }
            if (iRectT.anchorMin.x == 1 && iRectT.anchorMin.y == 0)
            {
                //BottomRight
                return ImageAnchor.BottomRight;
            }

            return ImageAnchor.MiddleCenter;
        }
        else
        {
            // Only anchors from (0,0) to (1,1) count as full stretch. Other cases where both axes
            // differ fall through to MiddleCenter.
            if (iRectT.anchorMin.x == 0 && iRectT.anchorMin.y == 0)
            {
                if(iRectT.anchorMax.x == 1 && iRectT.anchorMax.y == 1)
                {
                    return ImageAnchor.AllStretch;
                }
            }
            if (iRectT.anchorMin.x == iRectT.anchorMax.x)
            {
                if(iRectT.anchorMin.x == 0)
                {
                    return ImageAnchor.StretchLeft;
                }
                else if(iRectT.anchorMin.x == 0.5f)
                {
                    return ImageAnchor.StretchCenter;
                }
                else if(iRectT.anchorMin.x == 1)
                {
                    return ImageAnchor.StretchRight;
                }

                return ImageAnchor.MiddleCenter;
            }

            if (iRectT.anchorMin.y == iRectT.anchorMax.y)
            {
                if (iRectT.anchorMin.y == 0)
                {
                    return ImageAnchor.StretchBottom;
                }
                else if (iRectT.anchorMin.y == 0.5f)
                {
                    return ImageAnchor.StretchMiddle;
                }
                else if (iRectT.anchorMin.y == 1)
                {
                    return ImageAnchor.StretchTop;
                }

                return ImageAnchor.MiddleCenter;
            }

            return ImageAnchor.MiddleCenter;
        }
    }

    public void SetPopUp(List<string> iPopUp, bool iIsBattle = false)
    {
        // Null or empty input is ignored and leaves any running schedule as it was.
        if (iPopUp == null || iPopUp.Count == 0)
            return;

        // The caller's list is kept by reference, so later changes to it change which texts can
        // appear.
        mPopUpContent = iPopUp;
        mIsBattle = iIsBattle;
        mIsStart = true;

        SetNextPopUpTime();
    }

    /// <summary>
    /// A negative argument means the clock is read here. Update passes the time it already read, so
    /// scheduling and comparison share one reading.
    /// </summary>
    private void SetNextPopUpTime(float iNowTime = -1)
    {
        float nowTime = 0f;

        if (iNowTime < 0f)
        {
            if (mIsBattle)
            {
                nowTime = Singleton<BattleCenter>.Ins.GetBattleTime();
            }
            else
            {
                nowTime = Time.time;
            }
        }
        else
        {
            nowTime = iNowTime;
        }
        

        // Equal bounds give a fixed interval. Otherwise a random value between min and max is
        // added; for example, bounds of 1 and 3 seconds put the next time 1 to 3 seconds ahead.
        if(mMaxRandomTime == mMinRandomTime)
        {
            mNextPopUpTime = nowTime + mMinRandomTime;
        }
        else
        {
            mNextPopUpTime = nowTime + UnityEngine.Random.Range(mMinRandomTime, mMaxRandomTime);
        }
        
    }

    public void StopPopUp()
    {
        mIsStart = false;
    }

    public void ResumePopUp()
    {
        // Resume needs texts from an earlier SetPopUp. It does not reschedule, so if the due time
        // passed while stopped, a popup spawns on the next Update.
        if (mPopUpContent == null || mPopUpContent.Count == 0)
            return;

        mIsStart = true;
    }

    public void Update()
    {
        if (!mIsStart)
            return;

        float nowTime = 0f;

        if(mIsBattle)
        {
            nowTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        }
        else
        {
            nowTime = Time.time;
        }

        // The next time is moved forward before spawning, so each due time produces one spawn.
        if(nowTime > mNextPopUpTime)
        {
            SetNextPopUpTime(nowTime);
            InstantiatePopUp();
        }
    }


    private void InstantiatePopUp()
    {
        
        // The prefab loads through a callback, and position and text are set inside it. A null
        // result spawns nothing.
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(mPopUpObjName, (GameObject iGo) =>
        {
            if (iGo == null)
                return;

            float tempx = UnityEngine.Random.Range(mRandomWidth / -2, mRandomWidth / 2);
            float tempy = UnityEngine.Random.Range(mRandomHeight / -2, mRandomHeight / 2);
            Utility.AddChild(iGo, gameObject);

            Text tempT = GetGO(iGo.transform, "Text").GetComponent<Text>();

            // Random.Range with ints excludes the upper bound, so the index covers 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, mPopUpContent.Count);
            tempT.text = mPopUpContent[index];

            iGo.GetComponent<RectTransform>().localPosition = new Vector3(tempx, tempy, gameObject.transform.position.z);
        });
    }


}
