/*
 * Creates, loads and destroys a single banner ad view, choosing the ad unit id by platform and
 * test mode. CreateBanner must run before RequestBanner, which subscribes logging handlers and
 * starts an ad load. Each new view replaces and destroys the previous one, so at most one view is
 * alive at a time.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace MobileAds
{
    public class BannerAds
    {
        /// <summary>
        /// Set once in the constructor and read on every adUnitId access.
        /// </summary>
        private bool isTest;
        private BannerView bannerView;

        public BannerAds(bool isTest)
        {
            this.isTest = isTest;
        }

        public string adUnitId
        {
            get
            {
                // Test ids apply only when isTest is true and the platform is Android or iPhone.
                if (isTest && Application.platform == RuntimePlatform.Android)
                {
                    return "ca-app-pub-3940256099942544/6300978111";
                }
                else if (isTest && Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return "ca-app-pub-3940256099942544/2934735716";
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    return "YOUR_ANDROID_BANNER_AD_UNIT_ID";
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return "YOUR_IOS_BANNER_AD_UNIT_ID";
                }
                else
                {
                    // Any other platform, including the editor, gets this fixed string, passed on
                    // to the SDK as is.
                    return "unexpected_platform";
                }
            }
        }

        public void CreateBanner(AdSize adSize, AdPosition adPosition)
        {
            // Destroying the old view first keeps at most one banner on screen.
            if (bannerView != null)
            {
                bannerView.Destroy();
            }
            bannerView = new BannerView(adUnitId, adSize, adPosition);
        }

        public void CreateBanner(AdSize adSize, int x, int y)
        {
            if (bannerView != null)
            {
                bannerView.Destroy();
            }
            // This overload places the banner at explicit x and y coordinates instead of a preset
            // AdPosition.
            bannerView = new BannerView(adUnitId, adSize, x, y);
        }

        /// <summary>
        /// Needs a view from CreateBanner; with none, the first subscription throws
        /// NullReferenceException.
        /// </summary>
        public void RequestBanner()
        {
            // Register for ad events.
            bannerView.OnAdLoaded += HandleOnAdLoaded;
            bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            bannerView.OnAdOpening += HandleOnAdOpened;
            bannerView.OnAdClosed += HandleOnAdClosed;
            bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

            // Load a banner ad.
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }

        /// <summary>
        /// Destroys the view but leaves the field assigned, so CreateBanner must run again before
        /// RequestBanner.
        /// </summary>
        public void CleanUpBanner()
        {
            if (bannerView != null)
            {
                bannerView.Destroy();
            }
        }


        #region Banner callback handlers

        /// <summary>
        /// Every handler only logs.
        /// </summary>
        void HandleOnAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLoaded event received");
        }

        void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
        }

        void HandleOnAdOpened(object sender, EventArgs args)
        {
            Debug.Log("HandleAdOpened event received");
        }

        void HandleOnAdClosed(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosed event received");
        }

        void HandleOnAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLeavingApplication event received");
        }


        #endregion
    }
}
