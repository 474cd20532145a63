// Stand-in for Facebook's Audience Network Unity SDK (ad service): AdView, the banner, with its size
// and position. A load succeeds at once unless the host set AdSettings.NoFill; Show records, and
// Dispose, the SDK's only way to take a banner down, records it hidden.
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);

    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }

    public enum AdPosition
    {
        TOP,
        BOTTOM
    }

    public sealed class AdView
    {
        public FBAdViewBridgeCallback AdViewDidLoad { get; set; }
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError { get; set; }

        public AdView(string placementId, AdSize size)
        {
        }

        public void LoadAd()
        {
            if (AdSettings.NoFill)
            {
                Host.Ask("facebook banner no fill");
                AdViewDidFailWithError?.Invoke("No fill");
                return;
            }
            Host.Ask("facebook banner loaded");
            AdViewDidLoad?.Invoke();
        }

        public bool Show(AdPosition position)
        {
            Host.Ask("facebook banner shown");
            return true;
        }

        public void Dispose()
        {
            Host.Ask("facebook banner hidden");
        }
    }
}
