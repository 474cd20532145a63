/*
 * Singleton front end for ads from two providers, an AdMob controller and a Facebook controller.
 * Each Request method first asks the AdMob wrapper and, if its load callback reports failure,
 * switches the current wrapper to the Facebook one and requests there with the same id and
 * callbacks. The Show methods act on whichever wrapper was chosen last, so they do nothing before
 * the matching Request. Init must run before the Request methods and DisableAds, which use the
 * controllers without null checks.
 */
using System;
using UnityEngine;

namespace Ads
{
    public class AdsSystem : CrossSceneSingelton<AdsSystem>
    {
        private IAdController _adMob;
        private IAdController _facebook;

        /// <summary>
        /// Null until the matching Request method runs; set to AdMob first and to Facebook only
        /// after AdMob reports failure.
        /// </summary>
        private IAdBunner _currentBanner;
        private IAdInterstitial _currentInterstitial;
        private IAdReward _currentReward;

        private bool _inited;
        public bool Inited
        {
            get
            {
                return _inited;
            }
        }

        public bool AdsDisabled
        {
            get
            {
                // Only the key's presence counts, so a stored 0 or 1 both mean disabled.
                return PlayerPrefs.HasKey("AdsDisabled");
            }
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("AdsDisabled", 0);
                }
                else
                {
                    // Clearing the flag only changes PlayerPrefs; providers already disabled this
                    // session stay disabled.
                    PlayerPrefs.DeleteKey("AdsDisabled");
                }
            }
        }

        public void Init()
        {
            // Repeated calls return here, so the controllers are created and initialized only
            // once.
            if (_inited)
            {
                return;
            }
            _adMob = new AdMobController();
            _facebook = new FacebookController();


            _adMob.Init();
            _facebook.Init();

            // Checked after both controllers have initialized, since DisableAds replaces their
            // banner and interstitial wrappers.
            if (AdsDisabled)
            {
                DisableAds();
            }
            _inited = true;
        }

        public void ShowBanner()
        {
            if (_currentBanner == null)
            {
                return;
            }
            _currentBanner.Show();
        }

        public void RequestBanner(string id = "",
            BannerSize size = BannerSize.SMART_BANNER,
            BannerPosition position = BannerPosition.BOTTOM,
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action hiddenCallback = null)
        {
            // AdMob is chosen before the request, so a ShowBanner call during loading goes to
            // AdMob.
            _currentBanner = _adMob.Banner;
            _adMob.Banner.Request(id,
                size,
                position,
                (bool result) =>
                {
                    if (result)
                    {
                        if(loadedCallback!=null)
                            loadedCallback(true);
                    }
                    else
                    {
                        // The shown and hidden callbacks were also passed to AdMob, so both
                        // wrappers may hold them after a fallback.
                        _currentBanner = _facebook.Banner;
                        _facebook.Banner.Request(id,
                            size,
                            position,
                            (bool fallbackResult) =>
                            {
                                // Example: AdMob fails and Facebook succeeds, so loadedCallback
                                // receives true once, through this inner callback.
                                if(loadedCallback!=null)
                                    loadedCallback(fallbackResult);
                            },
                            shownCallback,
                            hiddenCallback);
                    }
                },
                shownCallback,
                hiddenCallback);
        }

        public void ShowRewarded()
        {
            if (_currentReward == null)
            {
                return;
            }
            _currentReward.Show();
        }

        public void RequestRewarded(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action closedCallback = null,
            Action watchedCallback = null)
        {
            // Rewarded follows the same order as banners: AdMob first, Facebook only when AdMob's
            // load callback reports false.
            _currentReward = _adMob.Reward;
            _adMob.Reward.Request(id,
                (bool result) =>
                {
                    if (result)
                    {
                        if(loadedCallback!=null)
                            loadedCallback(true);
                    }
                    else
                    {
                        _currentReward = _facebook.Reward;
                        _facebook.Reward.Request(id,
                            (bool fallbackResult) =>
                            {
                                if(loadedCallback!=null)
                                    loadedCallback(fallbackResult);
                            },
                            shownCallback,closedCallback,watchedCallback);
                    }
                },
                shownCallback, closedCallback,watchedCallback);
        }

        public void ShowInterstitial()
        {
            if (_currentInterstitial == null)
            {
                return;
            }
            _currentInterstitial.Show();
        }

        public void RequestInterstitial(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action hiddenCallback = null)
        {
            _currentInterstitial = _adMob.Interstitial;
            _adMob.Interstitial.Request(id,
                (bool result) =>
                {
                    if (result)
                    {
                        if(loadedCallback!=null)
                            loadedCallback(true);
                    }
                    else
                    {
                        _currentInterstitial = _facebook.Interstitial;
                        _facebook.Interstitial.Request(id,
                            (bool fallbackResult) =>
                            {
                                if(loadedCallback!=null)
                                    loadedCallback(fallbackResult);
                            },
                            shownCallback,
                            hiddenCallback);
                    }
                },
                shownCallback,
                hiddenCallback);
        }

        /// <summary>
        /// Rewarded ads are left untouched; only the interstitial and banner wrappers are replaced
        /// on both controllers.
        /// </summary>
        public void DisableAds()
        {
            // Stored before the providers are disabled, so the next Init finds the flag and
            // disables ads again.
            PlayerPrefs.SetInt("AdsDisabled", 1);
            _adMob.DisableInterstitialAd();
            _adMob.DisableBannerAd();
            _facebook.DisableBannerAd();
            _facebook.DisableInterstitialAd();
        }
    }
}
