/*
 * Wraps the Google Mobile Ads SDK, owning one helper each for interstitial, banner and rewarded
 * video ads. Initialize must run first, since every other instance method dereferences the helpers
 * it creates. Showing an interstitial first tears down any banner, then loads the ad and shows it
 * once loaded, reporting completion through the caller's callback. GetAdSize estimates the banner
 * height in pixels from screen height and density.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

namespace MobileAds
{
    public class AdManager
    {
        private InterstitialAds interstitialAds;
        private BannerAds bannerAds;
        private RewardedVideoAds rewardedVideoAds;
        public string appId
        {
            get{
                return "YOUR_ADMOB_APP_ID";
            }
        }

        public void Initialize()
        {
            // Uses the SDK overload that takes the app id string.
            GoogleMobileAds.Api.MobileAds.Initialize(appId);
            rewardedVideoAds = new RewardedVideoAds();
            // Passing false selects production ad unit ids rather than test ids.
            interstitialAds = new InterstitialAds(false);
            bannerAds = new BannerAds(false);
        }
 
        public void RequestInterstitial(Action onAdCompleted)
        {
            // The banner is destroyed before the interstitial loads.
            bannerAds.CleanUpBanner();
            // The load result is ignored: on failure ShowInterstitial finds nothing loaded and
            // does nothing, and the failure handler still fires onAdCompleted.
            interstitialAds.RequestInterstitial((bool b) =>
            {
                interstitialAds.ShowInterstitial();
            }, onAdCompleted);
        }

        public void RequestTopBanner()
        {
            bannerAds.CreateBanner(AdSize.SmartBanner, AdPosition.Top);
            bannerAds.RequestBanner();
        }

        public void RequestRewardBanner(eAdReward ieAdReward, Action<RewardedVideoAds.ShowAdResult> onAdCompleted)
        {
            rewardedVideoAds.RequestRewardVideo(ieAdReward, onAdCompleted);
        }

        /// <summary>
        /// Example: with Screen.dpi 320 the factor is 2, so a 700 px height is within 800 and
        /// returns 64 px.
        /// </summary>
        public static float GetAdSize(){
            if(DisplayMetrics.HeightPixels <=  DpToPixels(400) ){
                //SMART_BANNER
                return DpToPixels(32);
            }else if(DisplayMetrics.HeightPixels <= DpToPixels(720)){
                //LANDSCAPE_BANNER
                return DpToPixels(50);
            }else{
                //LARGE_BANNER
                return DpToPixels(90);
            }
        }

        private static float DpToPixels(float dp){
            // Converts density-independent units at 160 dpi per unit; if Screen.dpi reports 0,
            // every result is 0.
            float px = dp * (Screen.dpi / 160f);
            return px;
        }
        
    }
}
