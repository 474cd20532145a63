/*
 * Wraps an Audience Network interstitial behind IAdInterstitial. Request builds a fresh ad, wires
 * its four events to the private handlers and starts the load. The handlers forward to whichever
 * callbacks the latest Request or CancelRequest left in place. Loaded state is kept in a flag that
 * the load handler sets and Show clears, so IsLoaded is true only between a successful load and
 * the next Show. Each close calls Request again, so the next load starts on its own.
 */
using System;
using UnityEngine;

namespace Ads
{
    [Serializable]
    public class FacebookInterstitial : IAdInterstitial
    {
        private AudienceNetwork.InterstitialAd _interstitialAd;
        /// <summary>
        /// Set only by the load handler, so while it is true _interstitialAd is non-null. Show
        /// clears it, and so does a Request that makes a new ad.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// These hold the callbacks of the latest Request, and any of them may be null, so every
        /// handler checks before invoking.
        /// </summary>
        private Action<bool> _onLoaded;
        private Action _onOpened;
        private Action _onClosed;

        private Id _defaultId = new Id("FACEBOOK_INTERSTITIAL_PLACEMENT_ID",
            "FACEBOOK_INTERSTITIAL_PLACEMENT_ID");

        /// <summary>
        /// AdsSystem passes both networks the same id, so the Facebook placement id is always used.
        /// </summary>
        public void Request(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action hiddenCallback = null)
        {
            // Clearing first keeps the callbacks of an earlier Request from stacking with these
            // ones, since Subscribe uses += on delegates that are now null.
            Unsubscribe();
            Subscribe(loadedCallback, shownCallback, hiddenCallback);

            if (!IsLoaded)
            {
                Debug.Log("Facebook interstitial request");
                // Whether the old ad failed or went stale, it is disposed before the field is
                // overwritten with the new ad.
                if (_interstitialAd != null)
                {
                    _interstitialAd.Dispose();
                }

                // Reset so that IsLoaded stays false until this new ad's own load event arrives,
                // even if the old ad had loaded.
                _loaded = false;
                _interstitialAd = new AudienceNetwork.InterstitialAd(_defaultId.CurrentPlatformId);
                // The handlers are set before LoadAd so that events raised by this load reach
                // them.
                _interstitialAd.InterstitialAdDidLoad = HandleInterstitialLoaded;
                _interstitialAd.InterstitialAdDidFailWithError = HandleInterstitialFailedToLoad;
                _interstitialAd.InterstitialAdWillLogImpression = HandleInterstitialOpened;
                _interstitialAd.InterstitialAdDidClose = HandleInterstitialClosed;
                _interstitialAd.LoadAd();
            }
            else
            {
                // An ad that is already loaded and valid is kept. The caller gets true at once and
                // no new load starts.
                if (_onLoaded != null)
                {
                    _onLoaded(true);
                }
            }
        }

        /// <summary>
        /// Audience Network says nothing of loading through IsValid, so the load is kept here and
        /// IsValid only rules out an ad that has gone stale.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                // The && skips IsValid while _loaded is false, which also covers the time before
                // any ad exists.
                return _loaded && _interstitialAd.IsValid();
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Debug.Log("Facebook interstitial show");
                // Cleared before Show, so IsLoaded is false from the moment the ad is shown and a
                // second Show does nothing.
                _loaded = false;
                _interstitialAd.Show();
            }
        }

        public void CancelRequest()
        {
            // Only the callbacks are dropped. A load already in progress goes on, and its handler
            // still sets _loaded.
            Unsubscribe();
        }

        private void Subscribe(Action<bool> loadedCallback, Action openedCallback, Action closedCallback)
        {
            _onLoaded += loadedCallback;
            _onOpened += openedCallback;
            _onClosed += closedCallback;
        }

        private void Unsubscribe()
        {
            _onLoaded = null;
            _onOpened = null;
            _onClosed = null;
        }

        private void HandleInterstitialLoaded()
        {
            Debug.Log("Facebook interstitial load");
            _loaded = true;
            if (_onLoaded != null)
            {
                _onLoaded(true);
            }
        }

        private void HandleInterstitialFailedToLoad(string error)
        {
            Debug.Log("Facebook interstitial failed loading: " + error);
            if (_onLoaded != null)
            {
                _onLoaded(false);
            }
        }

        private void HandleInterstitialOpened()
        {
            Debug.Log("Facebook interstitial opened");
            if (_onOpened != null)
            {
                _onOpened();
            }
        }

        private void HandleInterstitialClosed()
        {
            Debug.Log("Facebook interstitial closed");
            // The closed callback has to run before the Request below, because Request's
            // Unsubscribe clears it.
            if (_onClosed != null)
            {
                _onClosed();
            }
            // As with AdMob, the next ad is preloaded with no callbacks.
            Request();
        }
    }
}
