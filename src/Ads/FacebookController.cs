using UnityEngine;

namespace Ads
{
    /// <summary>
    /// The second network: AdsSystem turns to it when AdMob fails to load. Nothing is preloaded in
    /// Init; its ads load when AdsSystem falls back to them.
    /// </summary>
    public class FacebookController : IAdController
    {
        public IAdBunner Banner { get; private set; }
        public IAdInterstitial Interstitial { get; private set; }
        public IAdReward Reward { get; private set; }

        public void Init()
        {
            Debug.Log("Init Facebook Ads");
            Banner = new FacebookBanner();
            Interstitial = new FacebookInterstitial();
            Reward = new FacebookReward();
        }

        public void DisableBannerAd()
        {
            Banner.CancelRequest();
            Banner = new AdDisableBanner();
        }

        public void DisableInterstitialAd()
        {
            Interstitial.CancelRequest();
            Interstitial = new AdDisableInterstitial();
        }
    }
}
