// Stand-in for the Google Mobile Ads Unity SDK (ad service): InterstitialAd. A load succeeds at once
// unless the host set MobileAds.NoFill; a loaded ad shows once, opening and closing straight away.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool _loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (MobileAds.NoFill)
            {
                Host.Ask("admob interstitial no fill");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            Host.Ask("admob interstitial loaded");
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Host.Ask("admob interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            _loaded = false;
        }
    }
}
