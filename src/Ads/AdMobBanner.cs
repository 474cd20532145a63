/*
 * Wraps one AdMob BannerView. Request builds and loads the view, the SDK's events update IsLoaded
 * and IsShown and pass on to the caller's callbacks, and Show and Hide act on the loaded view. A
 * freshly loaded banner is hidden at once, so it appears only after Show, which RequestAndShow
 * calls from its load callback. Each Request replaces all earlier callbacks, and CancelRequest
 * destroys the view so the next Request loads a new one.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ads
{
    [Serializable]
    public class AdMobBanner : IAdBunner
    {
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        private BannerView bannerView;

        private Action<bool> OnLoaded;
        private Action OnShown;
        private Action OnHidden;

        private Id _defaultId = new Id("ADMOB_BANNER_UNIT_ID",
            "ADMOB_BANNER_UNIT_ID");

        public void RequestAndShow(string id = "",
            BannerSize size = BannerSize.SMART_BANNER,
            BannerPosition position = BannerPosition.BOTTOM)
        {
            // The load result is ignored here: on failure IsLoaded stays false, so Show does
            // nothing.
            Request(id,
                size,
                position,
                (bool result) =>
                {
                    Show();
                },
                null,
                null);
        }

        public void Request(string id = "",
            BannerSize size = BannerSize.SMART_BANNER,
            BannerPosition position = BannerPosition.BOTTOM,
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action hiddenCallback = null)
        {
            // Clearing before subscribing means only the latest caller's callbacks receive events,
            // including events from a load started by an earlier Request.
            Unsubscribe();
            Subscribe(loadedCallback, shownCallback, hiddenCallback);

            // An empty id selects the default unit id; id must not be null, since Equals is called
            // on it.
            if (id.Equals(string.Empty))
            {
                id = _defaultId.CurrentPlatformId;
            }

            // Only a failed load or a cancel clears IsLoaded. After one success, later requests
            // reuse the existing view and report success at once.
            if (!IsLoaded)
            {
                Debug.Log("Banner request");
                // The previous view, such as one whose load failed, is destroyed before its
                // replacement is created, so only one view is held at a time.
                if (bannerView != null)
                {
                    bannerView.Destroy();
                }

                bannerView = new BannerView(id, GetBannerSize(size), GetBannerPosition(position));
                bannerView.OnAdLoaded += HandleAdLoaded;
                bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
                bannerView.OnAdOpening += HandleAdOpened;
                bannerView.OnAdClosed += HandleAdClosed;

                bannerView.LoadAd(new AdRequest.Builder()
                    .AddTestDevice("TEST_DEVICE_ID_1")
                    .AddTestDevice("TEST_DEVICE_ID_3")
                    .Build());
            }
            else
            {
                Debug.Log("Banner alredy requested");
                if (loadedCallback != null)
                {
                    // This runs synchronously, before Request returns, unlike the event-driven
                    // path above.
                    loadedCallback(true);
                }
            }
        }

        public void Show()
        {
            // IsLoaded true implies bannerView is set, since CancelRequest clears both together.
            if (IsLoaded)
            {
                Debug.Log("Banner Show");
                bannerView.Show();
            }
        }

        public void Hide()
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
            Debug.Log("Banner Hide");
        }

        /// <summary>
        /// Hides and destroys the view, resets IsLoaded and drops callbacks, so the next Request
        /// builds a fresh view instead of reporting the old one as loaded.
        /// </summary>
        public void CancelRequest()
        {
            Hide();
            if (bannerView != null)
            {
                bannerView.Destroy();
                bannerView = null;
            }
            IsLoaded = false;
            Unsubscribe();
        }

        private void Subscribe(Action<bool> loadedCallback, Action shownCallback, Action hiddenCallback)
        {
            OnLoaded += loadedCallback;
            OnShown += shownCallback;
            OnHidden += hiddenCallback;
        }

        private void Unsubscribe()
        {
            OnLoaded = null;
            OnHidden = null;
            OnShown = null;
        }

        private AdPosition GetBannerPosition(BannerPosition position)
        {
            // The cast keeps the numeric value, so it maps correctly only while each
            // BannerPosition member has the same value as its AdPosition counterpart.
            return (AdPosition) position;
        }

        private AdSize GetBannerSize(BannerSize size)
        {
            if (size == BannerSize.BANNER_728X90)
            {
                return AdSize.Leaderboard;
            }
            if (size == BannerSize.BANNER_300X250)
            {
                return AdSize.MediumRectangle;
            }
            if (size == BannerSize.BANNER_320X50)
            {
                return AdSize.Banner;
            }
            if (size == BannerSize.SMART_BANNER)
            {
                return AdSize.SmartBanner;
            }
            // Any size not matched above falls back to a smart banner, the same result as
            // SMART_BANNER.
            return AdSize.SmartBanner;
        }

        private void HandleAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("Banner loaded");
            // IsLoaded is set before Hide and OnLoaded so that a callback such as the one from
            // RequestAndShow passes Show's check; Hide runs first, so the banner stays hidden
            // unless that callback shows it.
            IsLoaded = true;
            Hide();
            if (OnLoaded != null)
            {
                OnLoaded(true);
            }
        }

        private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("Banner failed loading: " + args.Message);
            IsLoaded = false;
            if (OnLoaded != null)
            {
                OnLoaded(false);
            }
        }

        private void HandleAdOpened(object sender, EventArgs args)
        {
            // IsShown follows the SDK's opening and closing events, not calls to Show and Hide.
            IsShown = true;
            if (OnShown != null)
            {
                OnShown();
            }
            Debug.Log("Banner shown");
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            IsShown = false;
            if (OnHidden != null)
            {
                OnHidden();
            }
            Debug.Log("Banner hided");
        }
    }
}
