// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api.BannerView). It lives in the game because
// its events carry the game's AdFailedToLoadEventArgs and it takes the game's AdPosition. No ad service here:
// every load fails with "not available".
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (OnAdFailedToLoad != null)
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Ads are not available" });
        }

        public void Destroy()
        {
        }
    }
}
