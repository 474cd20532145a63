using System;

namespace Ads
{
    public interface IAdInterstitial
    {
        void Request(string id,
            Action<bool> loadedCallback,
            Action shownCalback,
            Action hidedCalback);

        void Show();
        void CancelRequest();
    }
}
