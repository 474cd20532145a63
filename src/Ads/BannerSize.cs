/*
 * Banner sizes requested; FacebookBanner maps each onto an Audience Network size.
 */
namespace Ads
{
    public enum BannerSize
    {
        SMART_BANNER,
        BANNER_320X50,
        BANNER_300X250,
        BANNER_728X90
    }
}
