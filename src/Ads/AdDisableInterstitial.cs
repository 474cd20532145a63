using System;

namespace Ads
{
    /// <summary>
    /// Takes the interstitial's place once ads are disabled: it shows nothing and every request
    /// reports that no ad loaded.
    /// </summary>
    public class AdDisableInterstitial : IAdInterstitial
    {
        public void Request(string id,
            Action<bool> loadedCallback,
            Action shownCallback,
            Action hiddenCallback)
        {
            if (loadedCallback != null)
            {
                loadedCallback(false);
            }
        }

        public void Show()
        {
        }

        public void CancelRequest()
        {
        }
    }
}
