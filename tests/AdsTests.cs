using System.Collections.Generic;
using SATestAds;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 14 to 16: AdsManager and the test-ads library, run through the engine's frames.
/// </summary>
public class AdsTests : Play
{
    readonly TestAds testAds;

    public AdsTests()
    {
        testAds = TestAds.SharedObject();
    }

    [Fact]
    public void AdsManagerReachesTheTestBannerAndAdAndTakesTheAdsMessages()
    {
        AdsManager ads = AdsManager.SharedObject();
        GameObject named = GameObject.Find("ads");
        Assert.Same(ads.gameObject, named);
        ads.ShowBanner();
        Engine.Frame();
        Assert.True(Drawn("banner_admob"));
        ads.HideBanner();
        Engine.Frame();
        Assert.False(Drawn("banner_admob"));
        ads.ShowUnityADS();
        Assert.Contains("Unity Ads (stand-in): Show", Log.ToString());

        // The object and its messages last across a scene load.
        Load("Main Menu");
        Run(0.1f);
        Assert.Same(named, GameObject.Find("ads"));
        ads.HideBanner();
        named.BroadcastMessage("showbanner", 0.2f);
        Run(0.1f);
        Assert.False(Drawn("banner_admob"));
        Run(0.2f);
        Assert.True(Drawn("banner_admob"));
        named.BroadcastMessage("hidebanner", 0.5f);
        Run(0.6f);
        Assert.False(Drawn("banner_admob"));
        named.BroadcastMessage("showintersitial", 0.2f);
        Run(0.3f);
        Assert.NotNull(GameObject.Find("TestAd_Admob"));
        Assert.Contains("Test ad fetched: Admob Interstitial", Log.ToString());
    }

    [Theory]
    [InlineData("Admob", "Admob", "background_admob")]
    [InlineData("AdBuddiz", "AdBuddiz", "background_chartboost")]
    [InlineData("Chartboost", "Chartboost", "background_chartboost")]
    [InlineData("Heyzap", "Heyzap", "background_heyzap")]
    [InlineData("Leadbolt", "Leadbolt", "background_leadbolt")]
    [InlineData("StartApp", "StartApp", "background_leadbolt")]
    public void EachNetworksAdIsFetchedShownAndOverlaidUnlessHiddenFirst(string network, string adName, string background)
    {
        List<string> fetched = new List<string>();
        List<string> shown = new List<string>();
        testAds.onTestAdFetched = fetched.Add;
        testAds.onTestAdShown = shown.Add;
        typeof(TestAds).GetMethod("Show" + network + "TestAd").Invoke(testAds, null);
        typeof(TestAds).GetMethod("Hide" + network + "TestAd").Invoke(testAds, null);
        Run(0.1f);
        Assert.Empty(fetched);
        Assert.Null(GameObject.Find("TestAd_" + network));

        typeof(TestAds).GetMethod("Show" + network + "TestAd").Invoke(testAds, null);
        Engine.Frame();
        Assert.Equal(new[] { adName + " Interstitial" }, fetched);
        Assert.Equal(new[] { adName + " Interstitial" }, shown);
        Assert.NotNull(GameObject.Find("TestAd_" + network));
        Assert.True(Drawn(background) && Drawn("logo_" + network.ToLower()) && Drawn("logo_zalsaria"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheOverlaySwallowsClicksUntilItsCloseButtonRestoresTimeAndRemovesIt()
    {
        testAds.onTestAdFetched = testAds.onTestAdShown = adName => { };
        testAds.ShowChartboostTestAd();
        testAds.ShowBanner();
        Run(0.1f);
        Click(640f, 750f);
        Assert.Null(Application.openedURL);
        Assert.Equal(0f, Time.timeScale);

        Click(1216f, 64f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("TestAd_Chartboost"));
        Click(640f, 750f);
        Assert.NotNull(Application.openedURL);
    }

    [Fact]
    public void TheBannerIsDrawnAtTheBottomOrTopOpensTheStoreAndHides()
    {
        testAds.ShowBanner();
        Engine.Frame();
        Assert.True(Drawn("button 320,700 640x100 banner_admob"));
        testAds.showBannerAtTop = true;
        Engine.Frame();
        Assert.True(Drawn("button 320,0 640x100 banner_admob"));
        Click(640f, 50f);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        testAds.HideBanner();
        Engine.Frame();
        Assert.False(Drawn("banner_admob"));
    }
}
