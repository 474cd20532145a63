// AdMobBanner and AdMobInterstitial import both ad SDKs, which each have an AdSize and an
// InterstitialAd. These aliases settle the bare names on the Google Mobile Ads types; the Facebook
// classes name the Audience Network ones in full.
global using AdSize = GoogleMobileAds.Api.AdSize;
global using InterstitialAd = GoogleMobileAds.Api.InterstitialAd;
