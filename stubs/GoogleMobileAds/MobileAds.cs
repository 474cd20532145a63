// Stand-in for the Google Mobile Ads Unity SDK (ad service): MobileAds, the SDK's start-up calls,
// plus the host's no-fill switch.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // Host-only, not in the SDK: while set, every load fails with "No fill".
        public static bool NoFill;

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }

        public static void Initialize(string appId)
        {
        }
    }
}
