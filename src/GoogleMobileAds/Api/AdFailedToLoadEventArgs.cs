namespace GoogleMobileAds.Api
{
    using System;

    // Args for when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Failure text from the ad load, passed to the failure event's handlers.
        /// </summary>
        public string Message { get; set; }
    }
}
