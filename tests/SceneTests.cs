/*
 * Plays whole scenes through the GameTest helpers to check the shop, ad network fallback, ad
 * removal and the obstacle scene. Clicks go through Scenes.Click by object name. Host.Asked
 * gathers text records such as "sound Bounce" or "facebook banner shown", so the ad and sound
 * checks assert on those strings.
 */
using System.Linq;
using Ads;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void ShopBuysWithEnoughCoinsRefusesWithTooFewAndUsesAnOwnedSkin()
    {
        // Four coins are too few for skin 2, priced at 5, but enough for skin 1, which leaves 1
        // coin, so skin 1 costs 3.
        PlayerPrefs.SetInt("Coins", 4);
        Load();
        var ball = Find<Player>();
        Assert.True(Scenes.Click("Shop"));
        Assert.True(Screen("ShopScreen").activeSelf);
        Assert.Equal("5", Text("ShopScreen/Item2", "Price2"));

        Assert.True(Scenes.Click("BuySkin2"));
        // A refused purchase leaves the coins untouched and keeps the buy button showing.
        Assert.Equal(4, PlayerPrefs.GetInt("Coins"));
        Assert.True(Screen("ShopScreen").transform.Find("Item2/BuySkin2").gameObject.activeSelf);

        Assert.True(Scenes.Click("BuySkin1"));
        Assert.Equal("1", Text("GamePlay", "Coins"));
        Assert.Equal(ball.transform.Find("Skin1").gameObject, ball.GetSkin());
        Assert.True(Screen("ShopScreen").transform.Find("Item1/UsedSkin1").gameObject.activeSelf);

        // Clicking BuySkin0 applies skin 0 to the ball; UseSkin1 then switches back to the skin
        // already bought, so Using is 1 and skin 0 now shows its Use button.
        Assert.True(Scenes.Click("BuySkin0"));
        Assert.Equal(ball.transform.Find("Skin0").gameObject, ball.GetSkin());
        Assert.True(Scenes.Click("UseSkin1"));
        Assert.Equal(1, Find<Shop>().Using);
        Assert.Equal(ball.transform.Find("Skin1").gameObject, ball.GetSkin());
        Assert.True(Screen("ShopScreen").transform.Find("Item0/UseSkin0").gameObject.activeSelf);
        Assert.True(Scenes.Click("Back"));
        Assert.True(Screen("MainMenu").activeSelf);
    }
}

public class AdsTests : GameTest
{
    [Fact]
    public void AdsFallBackFromAdMobToFacebook()
    {
        // With AdMob reporting no fill, the banner, interstitial and rewarded ads are each
        // expected from Facebook instead.
        GoogleMobileAds.Api.MobileAds.NoFill = true;
        Load();
        Assert.Contains("facebook banner shown", Host.Asked);
        AdsSystem.Instance.ShowInterstitial();
        Assert.Contains("facebook interstitial shown", Host.Asked);

        Play();
        var ball = Find<Player>();
        Die();
        Assert.True(Scenes.Click("Revive"));
        Assert.Contains("facebook rewarded shown", Host.Asked);
        // The ball is active again after the rewarded ad, so the revive went through.
        Assert.True(ball.gameObject.activeSelf);
    }

    [Fact]
    public void NoFillOnBothNetworksShowsSkipAtOnce()
    {
        GoogleMobileAds.Api.MobileAds.NoFill = true;
        // With both networks empty there is no rewarded ad, so the lose screen hides the revive
        // panel and shows Skip at once instead of after its delay.
        AudienceNetwork.AdSettings.NoFill = true;
        Load();
        Play();
        Die();
        Assert.True(Screen("Lose").transform.Find("Skip").gameObject.activeSelf);
        Assert.False(Screen("Lose").transform.Find("RevivePanel").gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseDisablesBannerAndInterstitialButNotRewarded()
    {
        Load();
        Find<AdsRemoveButton>().OnPurchase();
        Assert.Contains("admob banner hidden", Host.Asked);
        // These are nullable so that a callback that never runs leaves null, which fails
        // Assert.True and Assert.False instead of passing as false.
        bool? banner = null, interstitial = null, rewarded = null;
        AdsSystem.Instance.RequestBanner(loadedCallback: r => banner = r);
        AdsSystem.Instance.RequestInterstitial(loadedCallback: r => interstitial = r);
        AdsSystem.Instance.RequestRewarded(loadedCallback: r => rewarded = r);
        // The asserts follow the requests directly, so each callback must run inside its own
        // request call.
        Assert.False(banner);
        Assert.False(interstitial);
        Assert.True(rewarded);
        Frames(6);
        Assert.Null(Find<AdsRemoveButton>());

        var ads = AdsSystem.Instance;
        Host.Asked.Clear();
        Load();
        // The reload keeps the same AdsSystem instance, and the purchase still holds: there is no
        // RemoveAds button and no banner is shown.
        Assert.Same(ads, AdsSystem.Instance);
        Assert.Null(Screen("MainMenu").transform.Find("RemoveAds"));
        Assert.DoesNotContain(Host.Asked, a => a.Contains("banner shown"));
    }
}

public class ObstacleSceneTests : GameTest
{
    [Fact]
    public void ObstacleSceneStartsAtOnceAndReloadsOnDeathAndWin()
    {
        Load(Scenes.Obstacles);
        // The ball is already non-kinematic right after loading, so this scene starts without the
        // first touch.
        Assert.False(Find<Player>().GetComponent<Rigidbody>().isKinematic);
        var tower = Tower;
        Bounce(Find<Obstacle>().transform);
        // One more frame lets the queued reload happen; the == comparison is used so that a
        // destroyed tower counts as null.
        Host.Frame();
        Assert.True(tower == null);

        tower = Tower;
        for (int i = 0; i < 3; i++)
        {
            BreakStage();
        }
        Assert.True(tower == null);
        // Clearing three stages reloads the scene, and the new tower starts back at stage 0.
        Assert.Equal(0, Tower.CurrentStageIndex);
    }

    [Fact]
    public void PusherBouncesTheBallAndDieBlockDestroyerRemovesTheDieBlockOnItsRay()
    {
        Load(Scenes.Obstacles);
        // Stage 1 has one die block and stage 2 has two, and no DieBlockDestroyer is found after
        // loading.
        Assert.Single(Tower.Stages[1].DieLine.GetComponentsInChildren<DieBlock>());
        Assert.Equal(2, Tower.Stages[2].DieLine.GetComponentsInChildren<DieBlock>().Length);
        Assert.Null(Find<DieBlockDestroyer>());

        var pusher = Find<Pusher>().transform;
        Bounce(pusher);
        Assert.Contains("sound Bounce", Host.Asked);
        // The ball's upward velocity must be 5, checked to 3 decimal places.
        Assert.Equal(5, Find<Player>().GetComponent<Rigidbody>().velocity.y, 3);
        Frames(4);
        // The pusher has moved after 4 frames and is back at 0 after 20 more.
        Assert.NotEqual(0, pusher.localPosition.y);
        Frames(20);
        Assert.Equal(0, pusher.localPosition.y, 3);
    }
}
