/*
 * Reports the Audience Network SDK version as a fixed string.
 */
namespace AudienceNetwork
{
    public class SdkVersion
    {
        public static string Build
        {
            get { return "5.1.0"; }
        }
    }
}
