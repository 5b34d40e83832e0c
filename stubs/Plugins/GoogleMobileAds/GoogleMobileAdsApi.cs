// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api), the parts that need no type of the game:
// ad requests, sizes, reward and native-ad event arguments, and MobileAds.Initialize. No ad service here.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 50, true);

        public AdSize(int width, int height) : this(width, height, false)
        {
        }

        AdSize(int width, int height, bool isSmartBanner)
        {
            Width = width;
            Height = height;
            IsSmartBanner = isSmartBanner;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public bool IsSmartBanner { get; private set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
