// Stand-in for the Google Mobile Ads Unity SDK (ad service): AdRequest and its Builder. The request
// carries nothing the stand-in reads.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
