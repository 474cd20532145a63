/*
 * Contract for an interstitial ad network: request with load, show and hide callbacks, then show
 * or cancel.
 */
using System;

namespace Ads
{
    public interface IAdInterstitial
    {
        void Request(string id,
            Action<bool> loadedCallback,
            Action shownCallback,
            Action hiddenCallback);

        void Show();
        void CancelRequest();
    }
}
