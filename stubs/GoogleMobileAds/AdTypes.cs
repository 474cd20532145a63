// Stand-in for the Google Mobile Ads Unity SDK (ad service): the sizes, positions and event arguments
// of its ads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize MediumRectangle = new AdSize();
        public static readonly AdSize Leaderboard = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}
