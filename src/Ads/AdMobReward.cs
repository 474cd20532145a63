/*
 * Wraps the shared RewardBasedVideoAd instance, whose events are subscribed once in the
 * constructor and passed on to callbacks set by the latest Request. Request loads an ad unless one
 * is already loaded, and any exception during it is reported as a failed load. The rewarded event
 * sets _watched, and the close handler uses it to choose between the watched and closed callbacks
 * before requesting the next ad with the default unit id and no callbacks.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Ads
{
    [Serializable]
    public class AdMobReward : IAdReward
    {
        /// <summary>
        /// Set by the rewarded event and cleared after each close; decides which callback the close
        /// handler fires.
        /// </summary>
        private bool _watched;

        private RewardBasedVideoAd rewardVideo;
        private string _requestId;

        private Action<bool> OnLoaded;
        private Action OnShown;
        private Action OnClosed;
        private Action OnWatched;

        private Id _defaultId = new Id("ADMOB_REWARDED_UNIT_ID",
            "ADMOB_REWARDED_UNIT_ID");

        public AdMobReward()
        {
            // If Instance throws, rewardVideo stays null; IsLoaded then returns false and Request
            // reports a failed load through its catch.
            try
            {
                rewardVideo = RewardBasedVideoAd.Instance;

                rewardVideo.OnAdLoaded += HandleRewardVideoLoaded;
                rewardVideo.OnAdFailedToLoad += HandleRewardVideoFailedToLoad;
                rewardVideo.OnAdOpening += HandleRewardVideoOpened;
                rewardVideo.OnAdStarted += HandleRewardVideoStarted;
                rewardVideo.OnAdRewarded += HandleRewardVideoRewarded;
                rewardVideo.OnAdClosed += HandleRewardVideoClosed;
                Debug.Log("Reward init");
            }
            catch
            {
                Debug.Log("Error init reward");
            }
        }

        public bool IsLoaded
        {
            get
            {
                if (rewardVideo == null)
                {
                    return false;
                }
                return rewardVideo.IsLoaded();
            }
        }

        public void Show()
        {
            // Exceptions from the SDK are swallowed, so a failed Show gives no callback and no
            // log.
            try
            {
                if (IsLoaded)
                {
                    Debug.Log("Reward show");
                    rewardVideo.Show();
                }
            }
            catch
            {
            }
        }

        public void Request(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action closedCallback = null,
            Action watchedCallback = null)
        {
            Unsubscribe();
            Subscribe(loadedCallback, shownCallback, closedCallback, watchedCallback);
            try
            {
                // A null id throws on Equals inside the try, so it is reported as OnLoaded(false).
                if (id.Equals(string.Empty))
                {
                    id = _defaultId.CurrentPlatformId;
                }

                if (!IsLoaded)
                {
                    Debug.Log("Reward request");

                    _requestId = id;
                    AdRequest request = new AdRequest.Builder()
                        .AddTestDevice("TEST_DEVICE_ID_1")
                        .AddTestDevice("TEST_DEVICE_ID_2")
                        .AddTestDevice("TEST_DEVICE_ID_3")
                        .AddTestDevice("TEST_DEVICE_ID_4")
                        .AddTestDevice("TEST_DEVICE_ID_5")
                        .AddTestDevice("TEST_DEVICE_ID_6")
                        .Build();

                    // The unit id is passed with this LoadAd call rather than bound to a new
                    // object, because the one instance serves every request.
                    rewardVideo.LoadAd(request, id);
                }
                else
                {
                    Debug.Log("Reward alredy requested");

                    if (OnLoaded != null)
                    {
                        OnLoaded(true);
                    }
                }
            }
            catch
            {
                // The callbacks subscribed above are still in place here, so the caller learns of
                // the exception as a failed load.
                if (OnLoaded != null)
                {
                    OnLoaded(false);
                }
            }
        }

        private void Subscribe(Action<bool> loadedCallback, Action openedCallback, Action closedCallback,
            Action watchedCallback)
        {
            OnLoaded += loadedCallback;
            OnShown += openedCallback;
            OnClosed += closedCallback;
            OnWatched += watchedCallback;
        }

        private void Unsubscribe()
        {
            OnLoaded = null;
            OnClosed = null;
            OnShown = null;
            OnWatched = null;
        }

        public void CancelRequest()
        {
            // Clears callbacks only; a loaded video stays loaded.
            Unsubscribe();
        }

        private void HandleRewardVideoLoaded(object sender, EventArgs args)
        {
            if (OnLoaded != null)
            {
                OnLoaded(true);
            }
            Debug.Log("Reward loaded");
        }

        private void HandleRewardVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            if (OnLoaded != null)
            {
                OnLoaded(false);
            }
            Debug.Log("Reward failed loading: " + args.Message);
        }

        private void HandleRewardVideoOpened(object sender, EventArgs args)
        {
            if (OnShown != null)
            {
                OnShown();
            }
            Debug.Log("Reward opened");
        }

        private void HandleRewardVideoStarted(object sender, EventArgs args)
        {
            Debug.Log("Reward started");
        }

        private void HandleRewardVideoClosed(object sender, EventArgs args)
        {
            // Example: a video watched to the end raises the rewarded event first, so _watched is
            // true here and OnWatched fires instead of OnClosed; a video closed early fires
            // OnClosed.
            if (!_watched)
            {
                if (OnClosed != null)
                {
                    OnClosed();
                }
            }
            else
            {
                if (OnWatched != null)
                {
                    OnWatched();
                }
            }
            // Request clears all callbacks, so it must come after they fire; _watched is reset
            // after it, ready for the next video.
            Request();
            _watched = false;
            Debug.Log("Reward closed");
        }

        private void HandleRewardVideoRewarded(object sender, Reward args)
        {
            Debug.Log("Reward rewarded");
            _watched = true;
        }
    }
}
