/*
 * Wraps the shared rewarded-video ad singleton so a caller can request one ad and receive the
 * outcome through a single ShowAdResult callback. The constructor subscribes handlers to the
 * singleton, and RequestRewardVideo stores the callback and starts a load. The loaded handler
 * shows the ad as soon as it is ready, so loading and showing happen in one step. The failure,
 * reward and close handlers report their result and then drop the callback, which ends that
 * request. The start and leaving-app handlers report but keep it.
 */
using System;
using UnityEngine;

namespace MobileAds
{
    public class RewardedVideoAds : MonoBehaviour
    {
        /// <summary>
        /// 回傳的按鈕狀態
        /// </summary>
        public enum ShowAdResult
        {
            LoadAdFail,     //載入廣告失敗
            UserCancel,     //用戶將廣告關閉
            GetReward,      //獲取廣告獎勵 (完整觀看影片)
            LeftApplication,//離開此遊戲
            VideoStarted,   //影片開始撥放
        }
        /// <summary>
        /// Holds only the latest request's callback, because each RequestRewardVideo overwrites it;
        /// once a handler sets it to null, later events for that request invoke nothing.
        /// </summary>
        private System.Action<ShowAdResult> OnAdCompletedCallBack;
        /// <summary>
        /// This is the SDK's shared singleton, so every instance of this class attaches its
        /// handlers to the same object.
        /// </summary>
        GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
        /// <summary>
        /// Subscribing at construction means the handlers are in place before the first load's
        /// events arrive.
        /// </summary>
        public RewardedVideoAds()
        {
            CreateRewardVedio();
        }


        /// <summary>
        /// Maps platform and reward slot to a unit id string. Any other platform, or a slot not
        /// listed, falls through to "unexpected_platform", which LoadAd then receives unchanged.
        /// </summary>
        private string GetAdUnitId(eAdReward ieAdReward)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                switch (ieAdReward)
                {
                    case eAdReward.IapStore:
                        return "YOUR_ANDROID_IAPSTORE_AD_UNIT_ID";
                    case eAdReward.SkillRecover:
                        return "YOUR_ANDROID_SKILLRECOVER_AD_UNIT_ID";
                    case eAdReward.StageDrpos:
                        return "YOUR_ANDROID_STAGEDROPS_AD_UNIT_ID";
                    case eAdReward.Store:
                        return "YOUR_ANDROID_STORE_AD_UNIT_ID";
                    default:
                        break;
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                switch (ieAdReward)
                {
                    case eAdReward.IapStore:
                        return "YOUR_IOS_IAPSTORE_AD_UNIT_ID";
                    case eAdReward.SkillRecover:
                        return "YOUR_IOS_SKILLRECOVER_AD_UNIT_ID";
                    case eAdReward.StageDrpos:
                        return "YOUR_IOS_STAGEDROPS_AD_UNIT_ID";
                    case eAdReward.Store:
                        return "YOUR_IOS_STORE_AD_UNIT_ID";
                    default:
                        break;
                }
            }
            return "unexpected_platform";
        }

        /// <summary>
        /// Calling this a second time adds every handler again, so each event would invoke the
        /// callback twice.
        /// </summary>
        public void CreateRewardVedio()
        {
            // 獲取單例．
            rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;

            // 廣告已經載入的事件．
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // 廣告加載失敗的事件．
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // 廣告開啟的事件．
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // 廣告開始播放的事件．
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // 用戶應該被獎勵的事件．
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // 關閉視頻廣告事件．
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }

        /// <summary>
        /// The singleton outlives this component, so the handlers are removed here to stop events
        /// reaching a destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
            OnAdCompletedCallBack = null;
        }
        /// <summary>
        /// 請求廣告
        /// </summary>
        public void RequestRewardVideo(eAdReward ieAdReward, System.Action<ShowAdResult> callback_ShowAdResult)
        {
            // The callback is set before LoadAd so it is already in place when the load events
            // fire.
            OnAdCompletedCallBack = callback_ShowAdResult;

            // 創建對廣告的請求．
            GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

            rewardBasedVideo.LoadAd(request, GetAdUnitId(ieAdReward));
        }
        /// <summary>
        /// 顯示廣告
        /// </summary>

        public void ShowRewardVideo()
        {
            // When no ad is ready this does nothing and reports nothing to the callback.
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
            }
        }
        /// <summary>
        /// 廣告載入成功
        /// </summary>
        public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoLoaded event received");

            // If no ad is ready, this path reports LoadAdFail but, unlike the failure handler,
            // keeps the callback.
            if (rewardBasedVideo.IsLoaded())
            {
                ShowRewardVideo();
            }
            else
            {
                //這邊這代表沒有任何影片可以播放
                OnAdCompletedCallBack?.Invoke(ShowAdResult.LoadAdFail);
            }
        }
        /// <summary>
        ///  廣告載入失敗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void HandleRewardBasedVideoFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
        {
            print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
            OnAdCompletedCallBack?.Invoke(ShowAdResult.LoadAdFail);
            OnAdCompletedCallBack = null;
        }

        public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoOpened event received");
        }

        public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoStarted event received");

            // The callback is kept, so the same request can still report GetReward or UserCancel
            // afterwards.
            OnAdCompletedCallBack?.Invoke(ShowAdResult.VideoStarted);
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoClosed event received");

            // If the reward event arrived first, it has already cleared the callback, so
            // UserCancel reaches the caller only when no reward was given.
            OnAdCompletedCallBack?.Invoke(ShowAdResult.UserCancel);
            OnAdCompletedCallBack = null;
        }

        public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
        {
            string type = args.Type;
            double amount = args.Amount;
            print(
                "HandleRewardBasedVideoRewarded event received for "
                + amount.ToString() + " " + type);

            // Type and amount are only logged; the caller receives GetReward with no amount.
            OnAdCompletedCallBack?.Invoke(ShowAdResult.GetReward);
            OnAdCompletedCallBack = null;
        }

        public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoLeftApplication event received");

            OnAdCompletedCallBack?.Invoke(ShowAdResult.LeftApplication);
        }
    }
}
