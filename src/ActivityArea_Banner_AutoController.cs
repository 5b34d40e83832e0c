/*
 * Runs a scrolling banner carousel. It filters server banner records down to the ones showable
 * right now, clones a template tile for each, and slides the content transform with iTween. The
 * carousel advances every autoWaitTime seconds unless the user is dragging. On the home screen,
 * Refresh clears old tiles, records the start position and fetches banners, cash items and
 * activity areas, then calls CreateBanner. Inside the dragon view, Awake instead builds at once
 * from the dragon banner list. When every tile's image step has reported back, CopyForCircle
 * triples the list so MoveToIndex can jump by one set length and the carousel looks endless.
 * targetIndex drives the Go button and the title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivityArea_Banner_AutoController : SubUIBase, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set while a drag is in progress. Update skips auto-advance while it is true.
    /// </summary>
    private bool IsDraging = false;
    private List<GameObject> bannerList;
    /// <summary>
    /// Seconds since the last auto-advance or drag end. Update compares it with autoWaitTime.
    /// </summary>
    private float deltaTime;
    private Transform bannerContent;
    /// <summary>
    /// World-space x gap between two adjacent tiles, measured one frame after the tiles are
    /// parented. It stays 0 until then, and while it is 0 CalculateIndex returns 0.
    /// </summary>
    private float moveDistance = 0;
    /// <summary>
    /// Index n is shown by moving the content to x = startPosition - n * moveDistance. The value is
    /// re-read in Refresh, and in Awake on the dragon path.
    /// </summary>
    private float startPosition;
    private const float moveSpeed = 2;
    private const float autoWaitTime = 4;
    private List<com.teldatia.game.protobuf.HomeBannerClass> serverList;
    private GameObject GoToButton;
    private int targetIndex;
    private GameObject TitleObj;
    private Text TitleText;
    private GameObject BannerSwitchTop;
    /// <summary>
    /// Number of tiles in one set, before copies. MoveToIndex uses it as the jump length, and
    /// RemoveBanner lowers it.
    /// </summary>
    private int bannerCount;
    /// <summary>
    /// False until Refresh or the dragon path sets it. While it is false, OnEnable hides the banner
    /// block.
    /// </summary>
    private bool ShouldShow;
    /// <summary>
    /// One-shot callback from Refresh. It is invoked and then cleared once the packets have
    /// arrived.
    /// </summary>
    private System.Action GetPacketFinishedCallback;

    /// <summary>
    /// Values placed in a System banner's value field. FindOutBannerList and the tile's click
    /// switch handle them separately instead of through open time.
    /// </summary>
    public const int SevenDayType = 9902;
    public const int FirstIap = 9901;

    /// <summary>
    /// These numbers are compared against the bannerType integer in server records.
    /// </summary>
    public enum HomeBanerType
    {
        [Tooltip("活動關卡")]         Activity = 1,
        [Tooltip("系統開啟")]         System = 2,
        [Tooltip("無連結橫幅")]       BannerOnly = 3,
        [Tooltip("GoToWeb外部連結")]  WWWUrl = 4
    }

    private void Awake()
    {
        bannerList = new List<GameObject>();
        bannerContent = transform.Find("BannerContent");
        // The grandparent is the block that is shown or hidden as a whole; CopyForCircle turns it
        // back on.
        BannerSwitchTop = transform.parent.parent.gameObject;

        // With a dragon view present, the list comes from BannerModule and is built right away,
        // and ShouldShow is set so OnEnable keeps the block visible. The home path instead finds
        // the Go button and title, then hides the block until Refresh fills it.
        if (GameObject.FindObjectOfType<DragonMain_UIView>() != null)
        {
            //龍蛋活動橫幅
            serverList = Singleton<BannerModule>.Ins.GetDragonBanner();
            startPosition = transform.position.x;
            Debug.LogWarning("開始位置:" + startPosition);
            ShouldShow = true;
            CreateBanner();        
        }
        else
        {
            //首頁橫幅
            GoToButton = transform.parent.parent.Find("Btn_go").gameObject;
            GoToButton.GetComponentInChildren<Text>().text = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.goto_banner);
            TitleObj = transform.parent.parent.Find("Name").gameObject;
            TitleText = TitleObj.GetComponentInChildren<Text>();
            transform.parent.parent.gameObject.SetActive(false);
        }
    }

    private void GetBannerPacket()
    {
        // The loading counter is raised here and lowered only inside the SyncActivityArea
        // callback, so each fetch releases it only when that callback runs.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        Singleton<BannerModule>.Ins.GetHomeBannerList((list) =>
        {
            // Only the first fetch, while serverList is still null, also requests the cash item
            // list before syncing activity areas; later refreshes sync directly. In both branches
            // the Refresh callback runs and is cleared before CreateBanner.
            if (serverList == null)
            {
                serverList = list;
                Singleton<IAPStoreNetWorkModule>.Ins.RequestCashItemListPacket
                                (
                                    Protocol.ItemShowType.ShowAll,
                                    RPS_ProjectSettings.ClientOS_Platform(),
                                    Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType(),
                                    RPS_ProjectSettings.PurchaseChannelType,
                                    () =>
                                    {
                                        Singleton<StageModule>.Ins.SyncActivityArea(() =>
                                        {
                                            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                                            if (GetPacketFinishedCallback != null)
                                            {
                                                GetPacketFinishedCallback();
                                            }
                                            GetPacketFinishedCallback = null;
                                            CreateBanner();
                                        });

                                    }
                                );
            }
            else
            {
                serverList = list;
                Singleton<StageModule>.Ins.SyncActivityArea(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    if (GetPacketFinishedCallback != null)
                    {
                        GetPacketFinishedCallback();
                    }
                    GetPacketFinishedCallback = null;
                    CreateBanner();
                });
            }

        });
    }

    private void CreateBanner()
    {
        if (bannerList == null)
        {
            bannerList = new List<GameObject>();
        }
        // banner1 is the template. It gets an ActivityArea_Banner if it lacks one, so every clone
        // carries the component.
        var bannerTemplate = bannerContent.Find("banner1").gameObject;
        var banner = bannerTemplate.GetComponent<ActivityArea_Banner>();
        if (banner == null)
        {
            bannerTemplate.AddComponent<ActivityArea_Banner>();
        }
        var needList = FindOutBannerList();
        if (needList != null && needList.Count > 0)
        {
            // Returns before building anything and before messaging the home view if the
            // great-grandparent is inactive in the hierarchy.
            if (!gameObject.transform.parent.parent.parent.gameObject.activeInHierarchy)
            {
                return;
            }
            transform.parent.parent.gameObject.SetActive(true);
            // Starts as the filtered record count. It is replaced by the final list size once
            // every tile's callback has arrived, and those callbacks can arrive in any order.
            bannerCount = needList.Count;
            var doneCount = 0;
            foreach (var b in needList)
            {
                var go = GameObject.Instantiate(bannerTemplate);
                go.SetActive(true);
                banner = go.GetComponent<ActivityArea_Banner>();
                banner.SetupActivityData(b, (bannerObj) =>
                {
                    if (bannerObj != null)
                    {
                        bannerList.Add(bannerObj);
                    }
                    doneCount++;
                    // Banners are added as their images arrive, so order can differ from
                    // bannerOrder. Failed images still call back and are counted here but are not
                    // in the list, so bannerCount is set to the banners that actually loaded.
                    if (doneCount >= needList.Count)
                    {
                        bannerCount = bannerList.Count;
                        CopyForCircle();
                    }
                });
            }
        }

        // Checked right after the loop. If no tile callback has fired yet, the list is still empty
        // and the block is hidden here; CopyForCircle shows it again through BannerSwitchTop.
        if (bannerList.Count <= 0)
        {
            transform.parent.parent.gameObject.SetActive(false);
        }

        Singleton<Home_UIView>.Ins.OnUIMessage(Home_UIView.eHomeUIMessage.OnRefreshRightBtn);
    }


    public void CopyForCircle()
    {
        //只有一個Banner不複製
        if (bannerList.Count > 1)
        {
            // With N tiles the list becomes 3N: the originals, then two clone sets in the same
            // order. For example, 3 tiles give 9, at indices 0-2, 3-5 and 6-8. Each clone gets the
            // same record and reloads its image with an empty callback.
            var newList = new List<GameObject>();
            foreach (var items in bannerList)
            {
                var newBanner = GameObject.Instantiate(items);
                newList.Add(newBanner);
                newBanner.GetComponent<ActivityArea_Banner>().SetupActivityData(items.GetComponent<ActivityArea_Banner>().activityData, (obj) =>
                {
                });
            }
            foreach (var items in bannerList)
            {
                var newBanner = GameObject.Instantiate(items);
                newList.Add(newBanner);
                newBanner.GetComponent<ActivityArea_Banner>().SetupActivityData(items.GetComponent<ActivityArea_Banner>().activityData, (obj) =>
                {
                });
            }
            bannerList.AddRange(newList);
        }

        if (bannerList.Count > 0)
        {
            // Every tile is parented under banner1's parent, which is the content transform that
            // MoveToIndex slides.
            var content = bannerContent.Find("banner1").gameObject.transform.parent.gameObject;
            foreach (var go in bannerList)
            {
                Utility.AddChild(go, content, false);
            }

            BannerSwitchTop.SetActive(true);
            if (bannerList.Count > 1)
            {

                // StartCoroutine needs an active object. The coroutine waits one frame so the
                // tiles have positions before the gap is measured.
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(CreateFinished());
                }
            }
            else
            {
                targetIndex = 0;   // 無可移動的banner
                SetShowGotTo();
                SetShowActivityTitle();
                var defaultImage = transform.parent.Find("Image");
                if (defaultImage != null && defaultImage.gameObject.activeInHierarchy)
                {
                    defaultImage.gameObject.SetActive(false);
                }
            }


        }
    }

    private IEnumerator CreateFinished()
    {
        yield return null;
        // Example: tiles at x 100 and 400 give a moveDistance of 300, so index 2 targets
        // startPosition - 600.
        moveDistance = bannerList[1].transform.position.x - bannerList[0].transform.position.x;
        // Because bannerCount is above 1 here, index 0 is shifted into the middle set, so the
        // carousel opens on the first tile of the middle copy.
        MoveToIndex(0, 0.1f);
        SetShowGotTo();
        SetShowActivityTitle();
        var defaultImage = transform.parent.Find("Image");
        if (defaultImage != null && defaultImage.gameObject.activeInHierarchy)
        {
            defaultImage.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {

        if (!ShouldShow)
        {
            // Hides the whole banner block until Refresh or the dragon path has enabled showing.
            gameObject.transform.parent.parent.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()

    {
        StopAllCoroutines();

        // Destroys every clone, including the copies CopyForCircle made, since each is a separate
        // instantiated object.
        if (bannerList != null && bannerList.Count > 0)
        {
            foreach (var go in bannerList)
            {
                GameObject.Destroy(go);
            }
            bannerList.Clear();
        }
    }

    private void Update()
    {
        if (IsDraging)
        {
            return;
        }

        // With one tile or none there is nothing to cycle through.
        if (bannerList == null || bannerList.Count <= 1)
        {
            return;
        }

        deltaTime += Time.deltaTime;
        if (deltaTime > autoWaitTime)
        {
            // deltaTime is reset after each advance, so the carousel moves roughly every
            // autoWaitTime (4) seconds.
            MoveToNext();
            deltaTime = 0;
        }
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        IsDraging = true;
        //取消當前的滑動
        iTween.Stop(bannerContent.gameObject);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Snaps to whichever index the dragged position rounds to, over half a second, and
        // restarts the auto-advance wait.
        MoveToIndex(CalculateIndex(), 0.5f);
        deltaTime = 0;
        IsDraging = false;
        SetShowGotTo();
        SetShowActivityTitle();
    }


    public void MoveToNext()
    {
        var index = CalculateIndex();
        // From the last index of the full list it returns to 0 in half a second, which MoveToIndex
        // moves into the middle set; otherwise it steps forward with the default 2 seconds.
        if (index >= bannerList.Count - 1)
        {
            MoveToIndex(0, 0.5f);
        }
        else
        {
            MoveToIndex(index + 1);
        }
        SetShowGotTo();
        SetShowActivityTitle();
    }

    public void MoveToPrevious()
    {
        // A result below 0 is clamped to 0 inside MoveToIndex.
        MoveToIndex(CalculateIndex() - 1);
        SetShowGotTo();
        SetShowActivityTitle();
    }

    private int CalculateIndex()
    {
        // Converts how far the content has moved from startPosition into tile steps; Abs removes
        // the sign. Example: content at startPosition - 650 with moveDistance 300 gives -2.17,
        // which rounds to -2 and becomes index 2.
        var position = bannerContent.position.x;
        var distance = position - startPosition;
        if (distance == 0 || moveDistance == 0)
        {
            return 0;
        }
        return Math.Abs(Mathf.RoundToInt(distance / moveDistance));
    }

    // 0.1 為移到第一項的時間
    private void MoveToIndex(int index, float moveTimeSecond = 2f)
    {

        // The index is first clamped into 0..Count-1, so -1 becomes 0 and 9 on a 9-tile list
        // becomes 8.
        if (index < 0)
        {
            index = 0;
        }

        if (index >= bannerList.Count)
        {
            index = bannerList.Count - 1;
        }


        // Example with bannerCount 3 and 9 tiles. A target of 0-3 makes the content jump instantly
        // by three tile widths, and the index gains 3. A target of 7-8 makes it jump the other
        // way, and the index loses 3. The tween then runs within indices 3-6, and the jump doesn't
        // show because the sets look alike.
        if (bannerCount > 1)
        {
            if (index <= bannerCount)
            {
                //往前瞬移
                bannerContent.gameObject.transform.position -= new Vector3(bannerCount * moveDistance, 0);
                index += bannerCount;
            }
            else if (index > bannerCount * 2)
            {
                //往後瞬移
                bannerContent.gameObject.transform.position += new Vector3(bannerCount * moveDistance, 0);
                index -= bannerCount;

            }
        }

        // Target x is startPosition minus index tile widths, with y and z kept. targetIndex stores
        // the adjusted index that the Go button and title read.
        iTween.MoveTo(bannerContent.gameObject, new Vector3(startPosition + index * moveDistance * -1, bannerContent.position.y, bannerContent.position.z), moveTimeSecond);
        targetIndex = index;

    }

    public void Refresh(System.Action packetFinished = null)
    {
        // The callback runs once the packets are back, before tiles are built. Setting ShouldShow
        // keeps OnEnable from hiding the block later.
        GetPacketFinishedCallback = packetFinished;
        ShouldShow = true;
        StopAllCoroutines();
        // Old tiles are destroyed and the block is hidden until CopyForCircle shows it again.
        BannerSwitchTop.SetActive(false);
        if (bannerList != null && bannerList.Count > 0)
        {
            foreach (var go in bannerList)
            {
                GameObject.Destroy(go);
            }
            bannerList.Clear();
        }
        startPosition = transform.position.x;
        GetBannerPacket();
    }

    public List<com.teldatia.game.protobuf.HomeBannerClass> FindOutBannerList()
    {
        List<com.teldatia.game.protobuf.HomeBannerClass> list = new List<com.teldatia.game.protobuf.HomeBannerClass>();

        // Requires serverList to be set. Activity banners need a known area that is currently
        // open; unknown keys are logged and dropped. BannerOnly and WWWUrl records use
        // BannerModule's open time. System records use login days for SevenDayType,
        // isReceiveFristGift == 0 for FirstIap, and open time for everything else. Any other type
        // is dropped.
        foreach (com.teldatia.game.protobuf.HomeBannerClass item in serverList)
        {
            //活動關卡
            if (item.bannerType == (int)HomeBanerType.Activity)
            {
                if (Singleton<StageModule>.Ins.ActivityAreaList.ContainsKey(item.value))
                {
                    if (Singleton<StageModule>.Ins.ActivityAreaList[item.value].IsActivityTime())
                    {
                        list.Add(item);
                    }
                }
                else
                {
                    Debug.LogError("HomeBanner活動關卡不存在:" + item.value);
                }
            }
            //無連結橫幅 or 連結GoToWeb
            else if (item.bannerType == (int)HomeBanerType.BannerOnly || item.bannerType == (int)HomeBanerType.WWWUrl)
            {
                if (Singleton<BannerModule>.Ins.IsBannerOpenTime(item))
                {
                    list.Add(item);
                }
            }


            //系統開啟
            else if (item.bannerType == (int)HomeBanerType.System)
            {
                if (item.value == SevenDayType)
                {
                    //七日活動
                    if (Singleton<PlayerModule>.Ins.loginDays <= Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>().Count)
                    {
                        list.Add(item);
                    }
                }
                else if (item.value == FirstIap)
                {
                    //新手禮包
                    if (Singleton<IAPModule>.Ins.isReceiveFristGift == 0)
                    {
                        list.Add(item);
                    }
                }
                else if (Singleton<BannerModule>.Ins.IsBannerOpenTime(item))
                {
                    list.Add(item);
                }
            }


        }

        // Sorted by bannerOrder ascending. OrderBy keeps the server order among equal values.
        return list.OrderBy(x => x.bannerOrder).ToList();
    }

    //顯示/不顯示Goto
    public void SetShowGotTo()
    {
        // Only the home path has a Go button. It is hidden just for BannerOnly tiles, which have
        // no click action.
        if (GoToButton == null)
        {
            return;
        }
        if (bannerList == null || bannerList.Count <= targetIndex)
        {
            return;
        }
        GoToButton.SetActive(!((HomeBanerType)bannerList[targetIndex].GetComponent<ActivityArea_Banner>().activityData.bannerType == HomeBanerType.BannerOnly));
    }

    //Banner廣告上方名稱文字
    public void SetShowActivityTitle()
    {
        // TitleObj is null on the dragon path, so titles appear only on the home banner. Activity
        // tiles with a known area show the area name; every other tile hides the title.
        if (TitleObj == null || TitleText == null)
        {
            return;
        }

        if (targetIndex < 0 || bannerList.Count <= targetIndex)
        {
            TitleObj.SetActive(false);
            return;
        }

        var banner = bannerList[targetIndex].GetComponent<ActivityArea_Banner>();

        if (banner.activityData.bannerType == (int)HomeBanerType.Activity
            && Singleton<StageModule>.Ins.ActivityAreaList.ContainsKey(banner.activityData.value))
        {
            TitleObj.SetActive(true);
            TitleText.text = Singleton<StageModule>.Ins.ActivityAreaList[banner.activityData.value].ClientAreaData.areaName;
        }
        else
        {
            TitleObj.SetActive(false);
        }

    }

    public void RemoveBanner(GameObject iBannerGO)
    {
        // Destroys the object and lowers bannerCount only when it was actually in the list, so
        // calling again with the same object does nothing.
        if(bannerList.Remove(iBannerGO))
        {
            GameObject.Destroy(iBannerGO);
            bannerCount--;
        }
    }
}
