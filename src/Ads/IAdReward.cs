/*
 * Declares a reward ad requested with an optional id and event callbacks, then shown.
 */
using System;

namespace Ads
{
    public interface IAdReward
    {
        void Request(string id = "",
            Action<bool> loadedCallback = null,
            Action shownCallback = null,
            Action closedCallback = null,
            Action watchedCallback = null);

        void Show();
    }
}
