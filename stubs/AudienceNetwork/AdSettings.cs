// Stand-in for Facebook's Audience Network Unity SDK (ad service): AdSettings, here holding only the
// host's no-fill switch.
namespace AudienceNetwork
{
    public static class AdSettings
    {
        // Host-only, not in the SDK: while set, every load fails with "No fill".
        public static bool NoFill;
    }
}
