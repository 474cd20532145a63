/*
 * Wraps an AdMob InterstitialAd. Request builds and loads a new ad unless one is already loaded,
 * SDK events go to the latest caller's callbacks, and Show displays a loaded ad. After each close
 * the handler calls Request with defaults, which drops the caller's callbacks and, when no ad is
 * loaded, loads a fresh one with the default unit id. IsLoaded is read straight from the SDK
 * object rather than stored.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ads
{
    [Serializable]
    public class AdMobInterstitial : IAdInterstitial
    {
        private InterstitialAd interstitial;
        private string _requestId;

        private Action<bool> OnLoaded;
        private Action OnOpened;
        private Action OnClosed;

        private Id _defaultId = new Id("ADMOB_INTERSTITIAL_UNIT_ID",
            "ADMOB_INTERSTITIAL_UNIT_ID");


        /// <summary>
        /// Show is called whatever the result; after a failed load IsLoaded is false and Show does
        /// nothing.
        /// </summary>
        public void RequestAndShow(string id = "")
        {
            Request(id,
                (bool result) =>
                {
                    Show();
                },
                null,
                null);
        }

        public void Request(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action hiddenCallback = null)
        {
            Unsubscribe();
            Subscribe(loadedCallback, shownCallback, hiddenCallback);

            // An empty id selects the default unit id; a null id would throw on Equals.
            if (id.Equals(string.Empty))
            {
                id = _defaultId.CurrentPlatformId;
            }

            if (!IsLoaded)
            {
                Debug.Log("Interstitial request");

                _requestId = id;

                // The old ad object is destroyed before it is replaced, so only one is held at a
                // time.
                if (interstitial != null)
                {
                    interstitial.Destroy();
                }
                interstitial = new InterstitialAd(id);
                interstitial.OnAdLoaded += HandleInterstitialLoaded;
                interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
                interstitial.OnAdOpening += HandleInterstitialOpened;
                interstitial.OnAdClosed += HandleInterstitialClosed;

                interstitial.LoadAd(new AdRequest.Builder()
                    .AddTestDevice("TEST_DEVICE_ID_1")
                    .AddTestDevice("TEST_DEVICE_ID_2")
                    .AddTestDevice("TEST_DEVICE_ID_3")
                    .AddTestDevice("TEST_DEVICE_ID_4")
                    .AddTestDevice("TEST_DEVICE_ID_5")
                    .AddTestDevice("TEST_DEVICE_ID_6")
                    .Build());
            }
            else
            {
                // OnLoaded here holds the callback subscribed just above, so an already loaded ad
                // reports success synchronously.
                if (OnLoaded != null)
                {
                    OnLoaded(true);
                }
            }
        }

        public bool IsLoaded
        {
            get
            {
                if (interstitial == null)
                {
                    return false;
                }
                return interstitial.IsLoaded();
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Debug.Log("Interstitial show");
                interstitial.Show();
            }
        }

        /// <summary>
        /// Only callbacks are cleared; a loaded ad stays loaded and Show can still display it.
        /// </summary>
        public void CancelRequest()
        {
            Unsubscribe();
        }

        private void Subscribe(Action<bool> loadedCallback, Action openedCallback, Action closedCallback)
        {
            OnLoaded += loadedCallback;
            OnOpened += openedCallback;
            OnClosed += closedCallback;
        }

        private void Unsubscribe()
        {
            OnLoaded = null;
            OnClosed = null;
            OnOpened = null;
        }

        private void HandleInterstitialLoaded(object sender, EventArgs args)
        {
            Debug.Log("Interstitial load");
            if (OnLoaded != null)
            {
                OnLoaded(true);
            }
        }

        private void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("Interstitial failed loading: " + args.Message);
            if (OnLoaded != null)
            {
                OnLoaded(false);
            }
        }

        private void HandleInterstitialOpened(object sender, EventArgs args)
        {
            Debug.Log("Interstitial opened");
            if (OnOpened != null)
            {
                OnOpened();
            }
        }

        private void HandleInterstitialClosed(object sender, EventArgs args)
        {
            Debug.Log("Interstitial closed");
            if (OnClosed != null)
            {
                OnClosed();
            }
            // Request runs after OnClosed because it clears all callbacks; in the other order
            // OnClosed would be null and never fire. With no id it loads the default unit, not the
            // id of the ad just closed.
            Request();
        }
    }
}
