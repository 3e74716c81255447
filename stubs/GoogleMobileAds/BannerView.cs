// Stand-in for the Google Mobile Ads plugin (not its code): the types that the game's scripts and
// src/GoogleMobileAds/Common use. It reaches no network and shows no real ad; a banner keeps only
// whether it was loaded and whether it is shown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    // No ad is drawn, so the size is not kept.
    public class AdSize
    {
        public AdSize(int width, int height)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        /// <summary>
        /// Every banner made in this run, as the device's ad layer holds them, for the host to print.
        /// </summary>
        public static readonly List<BannerView> lstBannerView = new List<BannerView>();

        public bool bLoaded { get; private set; }
        public bool bShown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            lstBannerView.Add(this);
        }

        public void LoadAd(AdRequest request)
        {
            bLoaded = true;
        }

        public void Show()
        {
            bShown = true;
        }

        public void Hide()
        {
            bShown = false;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
