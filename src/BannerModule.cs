/*
 * Fetches home banner entries from the server and caches them, requesting again only when the list
 * is empty or a timer has marked it stale. After each fetch, one matching banner is removed when
 * PlayerModule reports IsHasBeenLineAt. Banner date windows are checked against server time. A
 * URL-keyed sprite cache holds banner images, and entries can be dropped in groups by file-name
 * prefix.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using com.teldatia.game.protobuf;
using System.IO;


public class BannerModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public List<HomeBannerClass> HomeBannerList;

    /// <summary>
    /// 600s沒刷新才重新拉去主頁橫幅資料
    /// </summary>
    private const float WaitRefreshTime = 600f;

    /// <summary>
    /// Starts true so the first GetHomeBannerList call always sends a request.
    /// </summary>
    bool needRefresh = true;//activity data need refresh

    Hashtable spriteList = new Hashtable();

    public BannerModule()
    {
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
        // Empties the list in place; needRefresh is left as is, but an empty list triggers a fetch
        // on the next request anyway.
        if (HomeBannerList != null)
        {
            HomeBannerList.Clear();
        }
    }

    /// <summary>
    /// 飛龍act
    /// </summary>
    public List<HomeBannerClass> GetDragonBanner()
    {
        // Returns null when there is no list, but an empty list when banners exist and none match.
        if (HomeBannerList == null || HomeBannerList.Count <= 0)
        {
            return null;
        }
        List<HomeBannerClass> list_targets = HomeBannerList.Where(x => x.bannerType == 2 &&
                                                                       x.value == 35 &&
                                                                       IsBannerOpenTime(x)
                                                                       ).ToList();
        return list_targets;
    }

    void RefreshList()
    {
        needRefresh = true;
    }

    public void GetHomeBannerList(Action<List<HomeBannerClass>> callback)
    {
        if (HomeBannerList == null || HomeBannerList.Count == 0 || needRefresh)
        {
            HomepageBannerPacket packt = new HomepageBannerPacket();

            Singleton<NetWorkModule>.Ins.SendPacket(packt, (resPackt) =>
            {
                HomeBannerList = resPackt.HomepageBannerRes.bannerList;
                RemoveLineAt_OnHomeBanner();

                if (callback != null)
                {
                    callback(HomeBannerList);
                }

                needRefresh = false;
                // RefreshList is scheduled by name through the base class's Invoke, so renaming
                // that method stops the refresh. Until it fires, the cached list is handed back
                // without a request.
                base.Invoke("RefreshList", WaitRefreshTime);
            }, false);
        }
        else
        {
            if (callback != null)
            {
                callback(HomeBannerList);
            }
        }
    }

    public void RemoveLineAt_OnHomeBanner()
    {
        if (Singleton<PlayerModule>.Ins.IsHasBeenLineAt())
        {
            // Only the first banner with id 39, or with a stringValue equal to the account URL, is
            // removed; any later match stays.
            int index = HomeBannerList.FindIndex((iBannerClz) => { return iBannerClz.id.Equals(39) ||
                iBannerClz.stringValue.Equals(Singleton<AccountModule>.Ins.GetURL_LineAtOrFb); });
            if (index > -1)
            {
                HomeBannerList.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// 橫幅區域判斷開啟時段
    /// </summary>
    public bool IsBannerOpenTime(HomeBannerClass banner)
    {
        DateTime targetDate;
        DateTime serverTime = Singleton<TimeModule>.Ins.ServerTime;

        // A missing or unparseable date leaves that side of the window open, and a start or end
        // exactly equal to server time still counts as open.
        if (DateTime.TryParse(banner.bannerStartDate, out targetDate))
        {
            if (targetDate > serverTime)
            {
                return false;
            }
        }
        if (DateTime.TryParse(banner.bannerEndDate, out targetDate))
        {
            if (targetDate < serverTime)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 保存sprite到緩存中（尽量少存）
    /// </summary>
    public void SaveSpriteToTemp(string url, Sprite _sprite)
    {
        if (spriteList == null)
        {
            spriteList = new Hashtable();
        }
        // Hashtable's indexer yields null for a missing key, so a cached non-null sprite is
        // overwritten and any other case goes through Add.
        if (spriteList[url] != null)
        {
            spriteList[url] = _sprite;
        }
        else
        {
            spriteList.Add(url, _sprite);
        }
    }

    /// <summary>
    /// 從緩存中獲取sprite
    /// </summary>
    public Sprite GetSpriteFromTemp(string url)
    {
        if (spriteList == null)
        {
            spriteList = new Hashtable();
        }
        if (spriteList[url] != null)
        {
            return (Sprite)spriteList[url];
        }
        return null;
    }

    /// <summary>
    /// Clear cache
    /// </summary>
    public void ClearCache_ByList()
    {
        List<string> needRemoveKeys = new List<string>();
        foreach (DictionaryEntry entry in spriteList)
        {
            // Matching uses the lowercased file-name part of the key, e.g. a key ending in
            // Activity_Gift_01.png matches activity_gift.
            var strfilename = Path.GetFileName(entry.Key as string).ToLower();
            if (strfilename.StartsWith("activity_gift")
            || strfilename.StartsWith("activity_store"))
            {
                needRemoveKeys.Add(entry.Key as string);
            }
        }
        // Keys are collected first and removed afterwards, because removing from a Hashtable while
        // enumerating it throws InvalidOperationException.
        foreach (string _key in needRemoveKeys)
        {
            spriteList.Remove(_key);
        }
    }

    /// <summary>
    /// Clear cache
    /// </summary>
    public void ClearCache_ActivityBigPng()
    {
        List<string> needRemoveKeys = new List<string>();
        foreach (DictionaryEntry entry in spriteList)
        {
            var strfilename = Path.GetFileName(entry.Key as string).ToLower();
            // Same two-pass removal as ClearCache_ByList, with a single file-name prefix.
            if (strfilename.StartsWith("level_activity_mainbanner"))
            {
                needRemoveKeys.Add(entry.Key as string);

            }
        }
        foreach (string _key in needRemoveKeys)
        {
            spriteList.Remove(_key);
        }
    }

}
