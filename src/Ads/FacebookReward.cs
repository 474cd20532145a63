/*
 * Wraps an Audience Network rewarded video behind IAdReward. Request replaces the stored
 * callbacks, loads a new video unless a valid one is already loaded, and reports the outcome
 * through the loaded callback. The network's events run through the handlers: an impression
 * reports shown, completion marks the video watched, and closing reports either watched or closed,
 * then preloads another. Show plays a loaded video and clears the loaded flag, so that video does
 * not pass IsLoaded again.
 */
using System;
using AudienceNetwork;
using UnityEngine;

namespace Ads
{
    [Serializable]
    public class FacebookReward : IAdReward
    {
        /// <summary>
        /// Set when the video completes; the close handler reads it to choose between the watched
        /// and closed callbacks.
        /// </summary>
        private bool _watched;

        private RewardedVideoAd _rewardedVideo;
        private bool _loaded;

        private Action<bool> _onLoaded;
        private Action _onShown;
        private Action _onClosed;
        private Action _onWatched;

        private Id _defaultId = new Id("FACEBOOK_REWARDED_PLACEMENT_ID",
            "FACEBOOK_REWARDED_PLACEMENT_ID");

        /// <summary>
        /// Both the flag and the SDK's own validity check must hold; a video the SDK no longer
        /// reports as valid counts as not loaded, so Request loads another.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _loaded && _rewardedVideo.IsValid();
            }
        }

        public void Show()
        {
            if (IsLoaded)
            {
                Debug.Log("Facebook reward show");
                // The flag is cleared before playback, so a second Show during playback does
                // nothing.
                _loaded = false;
                _rewardedVideo.Show();
            }
        }

        /// <summary>
        /// AdsSystem passes both networks the same id, so the Facebook placement id is always used.
        /// </summary>
        public void Request(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action closedCallback = null,
            Action watchedCallback = null)
        {
            // Callbacks from an earlier request are dropped, so only the latest caller hears
            // results, and a null argument leaves that callback empty.
            Unsubscribe();
            Subscribe(loadedCallback, shownCallback, closedCallback, watchedCallback);

            if (!IsLoaded)
            {
                Debug.Log("Facebook reward request");
                if (_rewardedVideo != null)
                {
                    // The previous video is disposed before a new one replaces it.
                    _rewardedVideo.Dispose();
                }

                _loaded = false;
                _rewardedVideo = new RewardedVideoAd(_defaultId.CurrentPlatformId);
                _rewardedVideo.RewardedVideoAdDidLoad = HandleRewardVideoLoaded;
                _rewardedVideo.RewardedVideoAdDidFailWithError = HandleRewardVideoFailedToLoad;
                _rewardedVideo.RewardedVideoAdWillLogImpression = HandleRewardVideoOpened;
                _rewardedVideo.RewardedVideoAdComplete = HandleRewardVideoComplete;
                _rewardedVideo.RewardedVideoAdDidClose = HandleRewardVideoClosed;
                _rewardedVideo.LoadAd();
            }
            else
            {
                // No new load starts; the loaded callback answers at once with true.
                Debug.Log("Facebook reward already requested");
                if (_onLoaded != null)
                {
                    _onLoaded(true);
                }
            }
        }

        private void Subscribe(Action<bool> loadedCallback, Action openedCallback, Action closedCallback,
            Action watchedCallback)
        {
            _onLoaded += loadedCallback;
            _onShown += openedCallback;
            _onClosed += closedCallback;
            _onWatched += watchedCallback;
        }

        private void Unsubscribe()
        {
            _onLoaded = null;
            _onShown = null;
            _onClosed = null;
            _onWatched = null;
        }

        private void HandleRewardVideoLoaded()
        {
            Debug.Log("Facebook reward loaded");
            _loaded = true;
            if (_onLoaded != null)
            {
                _onLoaded(true);
            }
        }

        private void HandleRewardVideoFailedToLoad(string error)
        {
            Debug.Log("Facebook reward failed loading: " + error);
            // _loaded stays false, as Request cleared it before loading.
            if (_onLoaded != null)
            {
                _onLoaded(false);
            }
        }

        private void HandleRewardVideoOpened()
        {
            Debug.Log("Facebook reward opened");
            if (_onShown != null)
            {
                _onShown();
            }
        }

        private void HandleRewardVideoComplete()
        {
            Debug.Log("Facebook reward rewarded");
            _watched = true;
        }

        private void HandleRewardVideoClosed()
        {
            Debug.Log("Facebook reward closed");
            // Each close fires exactly one of closed or watched.
            if (!_watched)
            {
                if (_onClosed != null)
                {
                    _onClosed();
                }
            }
            else
            {
                if (_onWatched != null)
                {
                    _onWatched();
                }
            }
            // As with AdMob, the next video is preloaded with no callbacks.
            _watched = false;
            // Because this Request drops every callback, a caller must call Request again to hear
            // of the next video; it answers at once if this preload has already loaded.
            Request();
        }
    }
}
