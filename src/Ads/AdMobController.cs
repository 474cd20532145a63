/*
 * Initializes the AdMob SDK and creates one banner, interstitial and rewarded wrapper, preloading
 * the rewarded and interstitial ads but not the banner. The disable methods cancel a wrapper and
 * put an AdDisableBanner or AdDisableInterstitial in its place, so later calls through Banner or
 * Interstitial reach those instead.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace Ads
{
    public class AdMobController : IAdController
    {
        public IAdBunner Banner { get; private set; }
        public IAdInterstitial Interstitial { get; private set; }
        public IAdReward Reward { get; private set; }

        private Id AppId = new Id("ADMOB_APP_ID", "ADMOB_APP_ID");

        public void Init()
        {
            Debug.Log("Init AdMob Ads");
            MobileAds.SetiOSAppPauseOnBackground(true);
            MobileAds.Initialize(AppId.CurrentPlatformId);

            var banner = new AdMobBanner();
            var interstitial = new AdMobInterstitial();
            var reward = new AdMobReward();

            Banner = banner;
            Interstitial = interstitial;
            Reward = reward;

            Reward.Request();
            interstitial.Request();
        }

        public void DisableBannerAd()
        {
            // Cancelling first destroys the AdMob view before the reference to it is dropped.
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
