namespace Ads
{
    /// <summary>
    /// An ad unit id for each platform; iOS builds use the iOS one, all others the Android one.
    /// </summary>
    public class Id
    {
        private string _androidId;
        private string _iosId;

        public Id(string androidId, string iosId)
        {
            _androidId = androidId;
            _iosId = iosId;
        }

        public string CurrentPlatformId
        {
            get
            {
#if UNITY_IOS
                return _iosId;
#else
                return _androidId;
#endif
            }
        }
    }
}
