/*
 * Contract for a banner ad network: request with size, position and three lifecycle callbacks,
 * then show or cancel.
 */
using System;

namespace Ads
{
    public interface IAdBunner
    {
        void Request(string id,
            BannerSize size,
            BannerPosition position,
            Action<bool> loadedCallback,
            Action shownCallback,
            Action hiddenCallback);

        void Show();
        void CancelRequest();
    }
}
