// Stand-in for the Google Mobile Ads Unity SDK (ad service): RewardBasedVideoAd, one shared instance.
// A load succeeds at once unless the host set MobileAds.NoFill; a loaded video shows once and is
// watched to the end: opening, started, rewarded, closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd _instance;

        public static RewardBasedVideoAd Instance => _instance ?? (_instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool _loaded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (MobileAds.NoFill)
            {
                Host.Ask("admob rewarded no fill");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            Host.Ask("admob rewarded loaded");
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
            Host.Ask("admob rewarded shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
