using System;
using AudienceNetwork;
using UnityEngine;

namespace Ads
{
    [Serializable]
    public class FacebookBanner : IAdBunner
    {
        public bool IsLoaded { get; private set; }

        private AdView _adView;
        private AdPosition _position;

        private Action<bool> _onLoaded;

        private Id _defaultId = new Id("FACEBOOK_BANNER_PLACEMENT_ID",
            "FACEBOOK_BANNER_PLACEMENT_ID");

        /// <summary>
        /// AdsSystem passes both networks the same id, so the Facebook placement id is always used.
        /// Audience Network banners report no opening or closing, so the shown and hidden callbacks
        /// are never called.
        /// </summary>
        public void Request(string id,
            BannerSize size,
            BannerPosition position,
            Action<bool> loadedCallback,
            Action shownCallback,
            Action hiddenCallback)
        {
            Unsubscribe();
            Subscribe(loadedCallback);
            _position = GetBannerPosition(position);

            if (!IsLoaded)
            {
                Debug.Log("Facebook banner request");
                if (_adView != null)
                {
                    _adView.Dispose();
                }

                _adView = new AdView(_defaultId.CurrentPlatformId, GetBannerSize(size));
                _adView.AdViewDidLoad = HandleAdLoaded;
                _adView.AdViewDidFailWithError = HandleAdFailedToLoad;
                _adView.LoadAd();
            }
            else
            {
                Debug.Log("Facebook banner already requested");
                if (_onLoaded != null)
                {
                    _onLoaded(true);
                }
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Debug.Log("Facebook banner show");
                _adView.Show(_position);
            }
        }

        /// <summary>
        /// Audience Network has no way to hide a banner, so the view is disposed and the next
        /// request loads a new one.
        /// </summary>
        public void CancelRequest()
        {
            if (_adView != null)
            {
                _adView.Dispose();
                _adView = null;
            }
            IsLoaded = false;
            Unsubscribe();
            Debug.Log("Facebook banner hide");
        }

        private void Subscribe(Action<bool> loadedCallback)
        {
            _onLoaded += loadedCallback;
        }

        private void Unsubscribe()
        {
            _onLoaded = null;
        }

        private AudienceNetwork.AdSize GetBannerSize(BannerSize size)
        {
            if (size == BannerSize.BANNER_728X90)
            {
                return AudienceNetwork.AdSize.BANNER_HEIGHT_90;
            }
            if (size == BannerSize.BANNER_300X250)
            {
                return AudienceNetwork.AdSize.RECTANGLE_HEIGHT_250;
            }
            // Smart and 320x50 banners both become the 50 high banner.
            return AudienceNetwork.AdSize.BANNER_HEIGHT_50;
        }

        private AdPosition GetBannerPosition(BannerPosition position)
        {
            // Audience Network places a banner only at the top or the bottom edge.
            if (position == BannerPosition.TOP
                || position == BannerPosition.TOP_LEFT
                || position == BannerPosition.TOP_RIGHT)
            {
                return AdPosition.TOP;
            }
            return AdPosition.BOTTOM;
        }

        private void HandleAdLoaded()
        {
            Debug.Log("Facebook banner loaded");
            IsLoaded = true;
            if (_onLoaded != null)
            {
                _onLoaded(true);
            }
        }

        private void HandleAdFailedToLoad(string error)
        {
            Debug.Log("Facebook banner failed loading: " + error);
            IsLoaded = false;
            if (_onLoaded != null)
            {
                _onLoaded(false);
            }
        }
    }
}
