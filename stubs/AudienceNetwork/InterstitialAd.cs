// Stand-in for Facebook's Audience Network Unity SDK (ad service): InterstitialAd. A load succeeds at
// once unless the host set AdSettings.NoFill; IsValid holds from a load until shown or disposed; a
// valid ad shows once, logging its impression and closing straight away.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    public sealed class InterstitialAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad { get; set; }
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression { get; set; }
        public FBInterstitialAdBridgeCallback InterstitialAdDidClose { get; set; }

        private bool _valid;

        public InterstitialAd(string placementId)
        {
        }

        public void LoadAd()
        {
            if (AdSettings.NoFill)
            {
                Host.Ask("facebook interstitial no fill");
                InterstitialAdDidFailWithError?.Invoke("No fill");
                return;
            }
            Host.Ask("facebook interstitial loaded");
            _valid = true;
            InterstitialAdDidLoad?.Invoke();
        }

        public bool IsValid()
        {
            return _valid;
        }

        public bool Show()
        {
            if (!_valid)
            {
                return false;
            }
            _valid = false;
            Host.Ask("facebook interstitial shown");
            InterstitialAdWillLogImpression?.Invoke();
            InterstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose()
        {
            _valid = false;
        }
    }
}
