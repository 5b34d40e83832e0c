/*
 * Loads and shows one interstitial ad at a time and reports back through two callbacks stored on
 * the instance. RequestInterstitial destroys any earlier ad, stores the callbacks, subscribes the
 * handlers and starts loading. The load handler passes true to the load callback; the failure
 * handler passes false and then fires the completion callback. Closing the ad also fires
 * completion, so a request ends in completion whether it fails or is shown and closed.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace MobileAds
{
    public class InterstitialAds
    {
        private bool isTest;
        /// <summary>
        /// Replaced on each request, so only the most recent caller's callbacks are invoked.
        /// </summary>
        private Action<bool> OnAdLoaded;
        private Action OnAdCompleted;
        private InterstitialAd interstitial;

        public InterstitialAds(bool isTest)
        {
            this.isTest = isTest;
        }

        public string adUnitId
        {
            get
            {
                // Test ids apply only when isTest is true on Android or iPhone.
                if (isTest && Application.platform == RuntimePlatform.Android)
                {
                    return "ca-app-pub-3940256099942544/1033173712";
                }
                else if (isTest && Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return "ca-app-pub-3940256099942544/4411468910";
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    return "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
                }
                else
                {
                    // Other platforms, including the editor, get this fixed string.
                    return "unexpected_platform";
                }

            }
        }

        public void RequestInterstitial(Action<bool> onAdLoaded, Action onAdCompleted)
        {
            // The previous ad is destroyed before its callbacks are overwritten.
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
            OnAdLoaded = onAdLoaded;
            OnAdCompleted = onAdCompleted;
            interstitial = new InterstitialAd(adUnitId);
            // Register for ad events.
            interstitial.OnAdLoaded += HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            interstitial.OnAdOpening += HandleOnAdOpened;
            interstitial.OnAdClosed += HandleOnAdClosed;
            interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;
            // Load an interstitial ad.
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }

        /// <summary>
        /// Requires an earlier RequestInterstitial, since interstitial is null before one; an ad
        /// not yet loaded is silently skipped.
        /// </summary>
        public void ShowInterstitial()
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }

        /// <summary>
        /// Leaves the field assigned, so a later ShowInterstitial calls IsLoaded on the destroyed
        /// ad.
        /// </summary>
        public void CleanUpInterstitial()
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
        }

        #region Interstitial callback handlers

        void HandleOnAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLoaded event received");
            // The null check allows a request made with a null callback.
            if (OnAdLoaded != null)
            {
                OnAdLoaded(true);
            }
        }

        void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
            if (OnAdLoaded != null)
            {
                // Reporting false before completion lets a caller that shows on load skip showing
                // before the flow ends.
                OnAdLoaded(false);
            }
            if (OnAdCompleted != null)
            {
                OnAdCompleted();
            }
        }

        void HandleOnAdOpened(object sender, EventArgs args)
        {
            Debug.Log("HandleAdOpened event received");
        }

        void HandleOnAdClosed(object sender, EventArgs args)
        {
            Debug.Log("HandleAdClosed event received");
            // Completion also fires here, so a loaded ad that is never shown never completes.
            if (OnAdCompleted != null)
            {
                OnAdCompleted();
            }
        }

        void HandleOnAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("HandleAdLeavingApplication event received");
        }


        #endregion
    }
}
