namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event data for a failed ad load; Message carries the failure text.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message { get; set; }
    }
}
