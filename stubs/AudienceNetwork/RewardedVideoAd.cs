// Stand-in for Facebook's Audience Network Unity SDK (ad service): RewardedVideoAd. A load succeeds at
// once unless the host set AdSettings.NoFill; IsValid holds from a load until shown or disposed; a
// valid video shows once and is watched to the end: impression, complete, close.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    public sealed class RewardedVideoAd
    {
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidLoad { get; set; }
        public FBRewardedVideoAdBridgeErrorCallback RewardedVideoAdDidFailWithError { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdWillLogImpression { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdComplete { get; set; }
        public FBRewardedVideoAdBridgeCallback RewardedVideoAdDidClose { get; set; }

        private bool _valid;

        public RewardedVideoAd(string placementId)
        {
        }

        public void LoadAd()
        {
            if (AdSettings.NoFill)
            {
                Host.Ask("facebook rewarded no fill");
                RewardedVideoAdDidFailWithError?.Invoke("No fill");
                return;
            }
            Host.Ask("facebook rewarded loaded");
            _valid = true;
            RewardedVideoAdDidLoad?.Invoke();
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
            Host.Ask("facebook rewarded shown");
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
            return true;
        }

        public void Dispose()
        {
            _valid = false;
        }
    }
}
