using System;

namespace Ads
{
    /// <summary>
    /// Takes the banner's place once ads are disabled: it shows nothing and every request reports
    /// that no ad loaded.
    /// </summary>
    public class AdDisableBanner : IAdBunner
    {
        public void Request(string id,
            BannerSize size,
            BannerPosition position,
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
