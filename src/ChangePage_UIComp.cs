/*
 * Lays out a ScrollRect as a sideways row of pages. Each page is a clone of the ScrollRect's
 * original content, filled with clones of a sample element, and an IGetDynamicPage supplies the
 * counts and sets up each element. Awake builds an empty holder beside the original content, and
 * CreatePage clones pages into it. IncreasePageElement, IsDeletedInvalidPage_AllPage and
 * ReleaseList later grow, compact or empty that holder. ChangePage and SetScrollContent_ToNowPage
 * point the ScrollRect at the chosen page and set a target x, and LateUpdate eases the holder
 * toward that x each frame. SetDynamicPage must run before any method that reads page or data
 * counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 產生Scroll要顯示的Group。
/// 動態產生的Scroll Page數量及Page內容。
/// 
/// ※須讓Scroll的Content是空GO
/// 
/// 使用方式：
/// 一、製作單一Page的樣本GO，將樣本GO與Scroll relation。
/// 二、依需求實作 IGetDynamicPage。
/// 三、設置完後，最後須呼叫SetDynamicPage(IGetDynamicPage)完成裝配。
/// </summary>
public class ChangePage_UIComp: MonoBehaviour
{
    public float m_SpaceBetweenPage = 50;       //page之間的間隔         //若有更動，則要在次執行CreatePage，才會正確顯示
	/// <summary>
	/// Read once in Awake from this object's sizeDelta, so a later resize does not change the page
	/// offsets.
	/// </summary>
	float m_ScrollObj_Width;                    //每個page寬度
	/// <summary>
	/// Compared in SetTranslatePate with the target page's x to decide whether a slide is needed at
	/// all.
	/// </summary>
	float m_orignal_positionX;                  //一開始的位置   
	int m_nowPage=1;                            //現在看到的頁數
	/// <summary>
	/// Starts at -1, which never equals a child count, so the first GetAmount_TotalPage call always
	/// recomputes; ReleaseList puts it back to -1.
	/// </summary>
	int m_cache_AmountOfPage = -1;              //Scroll下所有頁數的總合
	ScrollRect m_Scroll;                        //模擬scroll
	RectTransform m_rectTrans_ContentParent;    //放所有page的空Trnas(作移動)
    RectTransform m_OriginalScrollContent;          //當初原本ScrollRect設定的Content
    const int VerticalNormalizedStartValue = 1;     //垂直的Scroll起始值
    const int HorizontalNormalizedStartValue = 0;   //水平的Scroll起始值
	float m_stopPosition;                       //page滑動的終點位置
	bool m_isStartMove=false;                   //是否開始換頁
    IGetDynamicPage m_dynamicPage;

	public enum ePaging{
		NextPage = 1,
		PreviousPage = -1	
	}

    void Awake()
    {
        RectTransform rectTrans = GetComponent<RectTransform>();
        m_Scroll = GetComponent<ScrollRect>();

        m_ScrollObj_Width = rectTrans.sizeDelta.x;
        m_OriginalScrollContent = m_Scroll.content;
        m_orignal_positionX = m_OriginalScrollContent.position.x;
        
        // The holder is the object LateUpdate moves; the original content is only cloned as the
        // template for each page.
        GameObject tmp_par = new GameObject("content_Parent");
        m_rectTrans_ContentParent = tmp_par.AddComponent<RectTransform>();
        // Passing false keeps the new RectTransform's local values instead of preserving its world
        // position.
        m_rectTrans_ContentParent.SetParent(transform, false);
    }

    void LateUpdate()
    {
        if (m_isStartMove)
        {
            float tmp_x = m_rectTrans_ContentParent.position.x;
            // Each frame closes 7 * deltaTime of the remaining gap, so the slide slows as it nears
            // the target; at 60 fps that is about 11.7% of the gap per frame.
            float move_device = Mathf.Lerp(tmp_x, m_stopPosition, 7 * Time.deltaTime) - tmp_x;
            m_rectTrans_ContentParent.Translate(move_device, 0, 0);

            // Ends the slide within 0.01 units, since the eased gap only shrinks and would
            // otherwise keep the flag set.
            if (Mathf.Abs(m_stopPosition - m_rectTrans_ContentParent.position.x) < 0.01f)
            {
                m_isStartMove = false;
            }
        }
    }


    #region 產生Scroll Page
    
    /// <summary>
    /// 呼叫此Method前，須使用SetDynamicPage(....)設定必要的參照
    /// </summary>
    public void CreatePage()
    {
        if (m_dynamicPage == null)
        {
            Debug.LogError("呼叫此Method前，須使用SetDynamicPage(....)設定必要的參照");
            return;
        }

        // Page numbers start at 1, matching m_nowPage and TransPageCountToIdx.
        OnCreatePage(1, GetAmount_TotalPage());
        m_dynamicPage.OnSettingOver();
        // Reapplies the current page so the ScrollRect's content becomes a cloned page rather than
        // the template.
        SetScrollContent_ToNowPage();
    }
    

    /// <summary>
    /// 首次產生Page。
    /// 若清單有資料異動，則要再次呼叫才能正確顯示。
    /// </summary>
    public void SetScrollContent_ToNowPage()
    {
        // Clamps to the page count so a shrunk list lands on its last page, e.g. page 4 with 3
        // pages becomes 3; the count is never below 1, so any positive m_nowPage passes.
        int iResultPageCount = Mathf.Min(m_nowPage, GetAmount_TotalPage());
        if (iResultPageCount > 0)
        {
            m_nowPage = iResultPageCount;
            SetTranslatePate();
        }                
    }

    void OnCreatePage(int iPage_StartCount, int iAmount_TotalPage)
    {
        for (int i = iPage_StartCount; i <= iAmount_TotalPage; i++)
        {
            // Any children the template holds are cloned too, and OnCreatePageElement counts them
            // as filled slots.
            RectTransform tmpPageTrans = InstantiateGameObj(m_OriginalScrollContent, m_rectTrans_ContentParent);
            SetPosition_perPage(tmpPageTrans, i);
            OnCreatePageElement(tmpPageTrans, i);//設定元素
        }
    }

    void OnSettingCreatePageElement(ref int iSum_elementCount, Transform iParentTans)
    {
        // The clone is activated after copying, so the sample itself may stay inactive.
        GameObject newGO = InstantiateGameObj(m_dynamicPage.GetSampleGameObj(), iParentTans);
        newGO.SetActive(true);
      
        // The post-increment hands over this element's data index, then advances the caller's
        // counter through ref.
        m_dynamicPage.OnSettingPageElement(iSum_elementCount++, newGO);
    } 

    #endregion

    #region 新增單一Page下的內容
    public void IncreasePageElement()
    {
        // Only growth is handled here; a shorter or equal data length leaves the pages as they
        // are.
        if (m_dynamicPage.GetLength_NowData() > m_dynamicPage.GetLength_OldData())
        {
            // The child count equals the number of the last page, so that page fills its free
            // slots before any new page is added.
            int iCheckPageCount = m_rectTrans_ContentParent.childCount;
            Transform iCheckPageTrans = m_rectTrans_ContentParent.GetChild(TransPageCountToIdx(iCheckPageCount));
            OnCreatePageElement(iCheckPageTrans, iCheckPageCount);
            
            int iMax_AmountPage = OnCalculateAmount_AllPage();
            // With 5 per page, 2 pages and 17 items, 4 pages are needed, so the difference of 2
            // creates pages 3 and 4.
            int iPageDifference = iMax_AmountPage - iCheckPageCount;
            if (iPageDifference > 0)
            {
                m_cache_AmountOfPage = iMax_AmountPage;
                OnCreatePage(iCheckPageCount + 1, iMax_AmountPage);
            }

            m_dynamicPage.OnSettingOver();
        }
    }

    void OnCreatePageElement(Transform iCheckPageTrans, int iCheckPageCount)
    {
        int iCounter_OnePageChild = iCheckPageTrans.childCount;
        // The next data index is the page's first index plus its current children; for page 3 with
        // 5 per page and 2 children: 2*5+2 = 12.
        int iCounter_Elements = GetFirstElementIdx_perPage(iCheckPageCount) + iCounter_OnePageChild;
        
        // Fills up to the per-page count, e.g. indices 12 to 14, but with 13 items it stops after
        // index 12.
        for (int i = iCounter_OnePageChild; i < m_dynamicPage.GetCount_OnePage(); i++) 
        {
            if (IsSettingOver(iCounter_Elements))
            { break; }
            OnSettingCreatePageElement(ref iCounter_Elements, iCheckPageTrans);
        }
    }    
    
    bool IsSettingOver(int iElementCounter)
    {
        return iElementCounter == m_dynamicPage.GetLength_NowData();
    }


    RectTransform InstantiateGameObj(RectTransform iSampleGOTrans, Transform iParentTrans)
    {
        RectTransform newGo = GameObject.Instantiate(iSampleGOTrans);
        newGo.SetParent(iParentTrans, false);
        return newGo;
    }

    
    GameObject InstantiateGameObj(GameObject iSampleGO, Transform iParentTrans)
    {
        GameObject newGO = GameObject.Instantiate(iSampleGO);
        newGO.transform.SetParent(iParentTrans, false);        
        return newGO;
    }
    /// <summary>
    /// 設定每個page的位置
    /// </summary>
    
    void SetPosition_perPage(Transform iPageTrans, int iNowPageCount)
    {
        Vector3 temp_pos = iPageTrans.TransformVector(GetPageSpacingVector(iNowPageCount));
        iPageTrans.Translate(temp_pos);        
    }

    

    int GetFirstElementIdx_perPage(int iPageCount)
    {
        return TransPageCountToIdx(iPageCount)* m_dynamicPage.GetCount_OnePage();
    }

    int TransPageCountToIdx(int iPageCount)
    {
        return iPageCount - 1;
    }

    /// <summary>
	/// 每個page應會有的間隔
	/// 如果設定的space為每一個間隔，那麼NetPageCount為兩個才會有間隔
    /// </summary>
    Vector3 GetPageSpacingVector(int iPageCount)
    {
        // Page 1 sits at zero, and page n at (n-1)*(width+space); with width 600 and space 50,
        // page 2 is at 650 and page 3 at 1300.
        float spaceRange = iPageCount == 1 ? 0 : m_SpaceBetweenPage;
        return new Vector3(TransPageCountToIdx(iPageCount) * (m_ScrollObj_Width + spaceRange), 0, 0);
    }

    #endregion

    #region 控制Page
    /// <summary>
	/// 移動頁面
    /// </summary>
    public bool ChangePage(ePaging iePaging)
    {
        bool isChanged = IsCanChangePage(iePaging);
        if (isChanged)
        {
            // The enum values are +1 and -1, so they are added straight to the page number.
            m_nowPage += (int)iePaging;
			SetTranslatePate();
        }

		return isChanged;
    }

    void SetTranslatePate()
    {
        int idxNext = TransPageCountToIdx(m_nowPage);

		// This relies on sibling order matching page order, which the compaction in
		// IsDeletedInvalidPage keeps by swapping sibling indices.
		RectTransform nextPageTrans = m_rectTrans_ContentParent.GetChild(idxNext) as RectTransform;
        // Handing the page to the ScrollRect makes drags scroll within that page.
        m_Scroll.content = nextPageTrans;
        if (m_Scroll.vertical)
        {
            // Vertical 1 is the top and horizontal 0 is the left, so each new page opens at its
            // start.
            m_Scroll.verticalNormalizedPosition = VerticalNormalizedStartValue;
        }
        else
        {
            m_Scroll.horizontalNormalizedPosition = HorizontalNormalizedStartValue;
        }

        // Negated so the holder moves left by the page's offset, bringing that page into view.
        m_stopPosition = (-1)*m_rectTrans_ContentParent.TransformVector(GetPageSpacingVector(m_nowPage)).x;
        // No slide is started when the target page's x already matches the original content's x
        // within 0.01.
        m_isStartMove = Mathf.Abs(m_orignal_positionX - nextPageTrans.position.x) > 0.01f;
    }

    public int GetNowPage()
    {
        return m_nowPage;
    }

    public bool IsEnd_NextPage()
    {
        // True only on the page just before the last, e.g. page 4 of 5; on page 5 of 5 it is
        // false.
        return m_nowPage + 1 == GetAmount_TotalPage();
    }

	bool IsCanChangePage(ePaging iePaging)
    {
        int tmp_sum = m_nowPage+(int)iePaging;

        // Valid targets run from 1 to the total page count.
        if (tmp_sum <= 0 || tmp_sum > GetAmount_TotalPage())
			return false;

		return true;
	}

    /// <summary>
    /// 判斷page數量有沒有更動過
    /// </summary>
    public int GetAmount_TotalPage()
    {
        // Recomputes from the data whenever the cache disagrees with the holder's child count, so
        // it can differ from the number of pages actually built.
        if (!m_cache_AmountOfPage.Equals(m_rectTrans_ContentParent.childCount))
        { 
            m_cache_AmountOfPage = OnCalculateAmount_AllPage();
        }
        
        return m_cache_AmountOfPage;
    }

    int OnCalculateAmount_AllPage()
    {
        int scrollElementLength = m_dynamicPage.GetLength_NowData();
        int elementCountInOnePage = m_dynamicPage.GetCount_OnePage();
        int iCounter = 0;
        // The do-while rounds up and never returns less than 1: 12 items at 5 per page go 7, 2, -3
        // for 3 pages, 10 items give 2, and 0 items give 1.
        do
        {
            scrollElementLength -= elementCountInOnePage;
            iCounter++;
        } while (scrollElementLength > 0);

        return iCounter;
    }
    #endregion

    #region 動態update page
    public void SetDynamicPage(IGetDynamicPage iDynamicPage)
    {
        m_dynamicPage = iDynamicPage;        
    }

    /// <summary>
    /// Hands the action a running index across all pages in sibling order, skipping inactive
    /// elements without counting them.
    /// </summary>
    public void OnRefreshSetting(Action<int, Transform>iRefreshAction_perChild)
    {
        int iCounter = 0;
        foreach (Transform iParent in m_rectTrans_ContentParent)
        {
            foreach (Transform iChild in iParent)
            {
                if (iChild.gameObject.activeSelf)
                {
                    iRefreshAction_perChild(iCounter, iChild);
                    iCounter++;
                }
            }
        }

        // OnSettingOver is called only when at least one active element was refreshed.
        if (iCounter > 0)
        {
            m_dynamicPage.OnSettingOver();
        }
    }
    
    #endregion


    #region 更新時，刪除無用page或child
    public bool IsDeletedInvalidPage_AllPage()
    {
        // With no data, no page is removed and false is returned.
        bool isExistPage = m_dynamicPage.GetLength_NowData() > 0;
        bool tmp= false;

        if (isExistPage)
        {
            // Each call removes at most one empty page, so the same index is checked again after a removal.
            for (int i = 0; i < m_cache_AmountOfPage; i++)
            {
                if (IsDeletedInvalidPage(i))
                {
                    tmp = true;
                    i--;
                }
            }
        }

        return tmp;
    }

    public bool IsDeletedInvalidPage_NowPage()
    {
        return IsDeletedInvalidPage(TransPageCountToIdx(m_nowPage));
    }

    /// <summary>
    /// Moves the first empty page from iCheckIdx to the end and destroys it. For pages A (empty),
    /// B, C: A is carried, B and C each swap with it, and A is destroyed from the last slot,
    /// leaving B and C in A's and B's places.
    /// </summary>
    bool IsDeletedInvalidPage(int iCheckIdx, Transform iInValidPageTrans=null)
    {
        if (iCheckIdx < m_rectTrans_ContentParent.childCount)
        {
            Transform iPageTrans = m_rectTrans_ContentParent.GetChild(iCheckIdx);

            if (IsInvalidPage(iPageTrans))
            {
                // Only the first empty page found is carried; later empty pages are stepped over.
                iCheckIdx += 1;
                iInValidPageTrans = iInValidPageTrans == null ? iPageTrans : iInValidPageTrans;
                return IsDeletedInvalidPage(iCheckIdx, iInValidPageTrans);
            }
            else
            {
                if (iInValidPageTrans != null)
                {
                    // Swaps both sibling index and position, so the valid page takes the empty
                    // page's slot on screen and in child order.
                    iPageTrans.SetSiblingIndex(iInValidPageTrans.GetSiblingIndex());
                    iInValidPageTrans.SetSiblingIndex(iCheckIdx);
                    Vector3 preIdxPos = iPageTrans.position;
                    iPageTrans.position = iInValidPageTrans.position;
                    iInValidPageTrans.position = preIdxPos;

                    iCheckIdx += 1;
                    return IsDeletedInvalidPage(iCheckIdx, iInValidPageTrans);
                }
            }

            return false;
        }
        else
        {
            // Reaching the end means the carried empty page is now last; DestroyImmediate drops
            // the child count at once for the callers' next checks.
            m_cache_AmountOfPage -= 1;
            GameObject.DestroyImmediate(iInValidPageTrans.gameObject);
            return true;
        }
    }

    bool IsInvalidPage(Transform iCheckPageTrans)
    {
        // A page with no children, or with only inactive children, counts as empty.
        int iChildCount_AllElement = iCheckPageTrans.childCount;
        foreach (Transform iChild in iCheckPageTrans)
        {
            if (!iChild.gameObject.activeSelf)
            {
                iChildCount_AllElement -= 1;
            }
        }
        return iChildCount_AllElement == 0;
    }    

    #endregion


    #region 釋放List裡的obj
    public void ReleaseList()
    {
        // The count is read before the loop, and index 0 is removed each time because
        // DestroyImmediate shifts the rest down at once.
        int iCount_Page = m_rectTrans_ContentParent.childCount;

        for (int i = 0; i < iCount_Page; i++)
        {
            GameObject.DestroyImmediate(m_rectTrans_ContentParent.GetChild(0).gameObject);
        }

        // Resets to page 1 and forces the next GetAmount_TotalPage call to recompute.
        m_nowPage = 1;
        m_cache_AmountOfPage = -1;
    }
    #endregion
}
