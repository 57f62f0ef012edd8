// Stand-in for the Google Mobile Ads banner (GoogleMobileAds.Api): no ad network; the banner
// prints what it is asked and keeps whether it shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        readonly string name;
        AdSize(string name) { this.name = name; }
        public static readonly AdSize Banner = new AdSize("Banner");
        public override string ToString() { return name; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool showing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("Banner " + adUnitId + " " + adSize + " at " + position);
        }

        /// <summary>
        /// No request goes out and no loaded or failed event is raised here, unlike the real
        /// banner, which fetches an ad over the network.
        /// </summary>
        public void LoadAd(AdRequest request) { Console.WriteLine("Banner " + adUnitId + " loaded"); }

        public void Show()
        {
            showing = true;
            Console.WriteLine("Banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            showing = false;
            Console.WriteLine("Banner " + adUnitId + " hidden");
        }
    }
}
