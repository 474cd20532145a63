namespace Ads
{
    /// <summary>
    /// The values match GoogleMobileAds.Api.AdPosition one for one, so AdMobBanner casts between
    /// them.
    /// </summary>
    public enum BannerPosition
    {
        TOP = 0,
        BOTTOM = 1,
        TOP_LEFT = 2,
        TOP_RIGHT = 3,
        BOTTOM_LEFT = 4,
        BOTTOM_RIGHT = 5,
        CENTER = 6
    }
}
