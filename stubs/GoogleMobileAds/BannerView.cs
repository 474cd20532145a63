// Stand-in for the Google Mobile Ads Unity SDK (ad service): BannerView. A load succeeds at once
// unless the host set MobileAds.NoFill; Show and Hide only record. Opening and closing come from the
// user tapping the banner, which the host never does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (MobileAds.NoFill)
            {
                Host.Ask("admob banner no fill");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            Host.Ask("admob banner loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Host.Ask("admob banner shown");
        }

        public void Hide()
        {
            Host.Ask("admob banner hidden");
        }

        public void Destroy()
        {
        }
    }
}
