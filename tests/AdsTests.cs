/*
 * Exercises Ads through a scene that a shared fixture starts once, capturing every console line
 * the scripts and SDKs print. Each test clears the capture, then builds the ad state it needs with
 * the helpers. It reads Ads's private slots by reflection and checks the printed lines and static
 * counters. All tests share that static state, so each one arranges its own starting point and
 * does not rely on what an earlier test left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts and the stand-ins keep static state: the scene starts once, as in a run.
public class Scene
{
    /// <summary>
    /// Console.Out points here, so every Print and Chartboost or Unity Ads line lands in this
    /// buffer.
    /// </summary>
    public readonly StringWriter screen = new StringWriter();
    /// <summary>
    /// Holds the start's output before the per-test clearing can erase it.
    /// </summary>
    public readonly string started;
    /// <summary>
    /// showAdsCount right after the first load was answered; one test expects 1.
    /// </summary>
    public readonly int startCount;

    public Scene()
    {
        // Redirecting before StartScene captures the loading lines that Ads prints in its Start.
        Console.SetOut(screen);
        Program.StartScene();
        Ad.AnswerLoads();
        started = screen.ToString();
        startCount = Ads.showAdsCount;
    }
}

/// <summary>
/// xUnit builds a new instance for each test but shares one Scene.
/// </summary>
public class AdsTests : IClassFixture<Scene>
{
    /// <summary>
    /// These strings match the lines the SDK stubs print when a show succeeds.
    /// </summary>
    private const string AdMobShown = "AdMob InterstitialAd " + AdsIds.admobFullId + ": shown";
    private const string ChartboostShown = "Chartboost interstitial shown at " + CBLocation.Default;
    private const string UnityAdsShown = "Unity Ads video shown for game " + AdsIds.unityId;

    private readonly Scene scene;

    public AdsTests(Scene scene)
    {
        this.scene = scene;
        // Clearing here leaves Screen() with only what the current test prints.
        scene.screen.GetStringBuilder().Clear();
    }

    private string Screen()
    {
        return scene.screen.ToString();
    }

    /// <summary>
    /// Reads a private static InterstitialAd field of Ads; an unknown name makes GetField return
    /// null and the read throw.
    /// </summary>
    private static InterstitialAd Slot(string name)
    {
        FieldInfo field = typeof(Ads).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
        return (InterstitialAd)field.GetValue(null);
    }

    // No AdMob slot loaded, Chartboost empty, a new spare in flight.
    private void NothingLoaded()
    {
        // Each true result uses up one loaded slot, and the loop ends once no AdMob slot is
        // loaded.
        while (Ads.ads.showAdMobInterstitialOnly())
        {
        }
        // Showing removes Default from the Chartboost cache, emptying it.
        Chartboost.showInterstitial(CBLocation.Default);
        scene.screen.GetStringBuilder().Clear();
    }

    // Both main slots and the spare loaded, Chartboost empty.
    private void AllAdMobLoaded()
    {
        // The spare's load is still in flight from NothingLoaded, so the one AnswerLoads loads all
        // three slots.
        NothingLoaded();
        Ads.ads.loadAdMobInterstitial();
        Ads.ads.loadAdMobInterstitial2();
        Ad.AnswerLoads();
        scene.screen.GetStringBuilder().Clear();
    }

    [Fact]
    public void StartSetsTheInstanceShowsTheBannerAndAsksForAdsWithAdsIds()
    {
        Assert.NotNull(Ads.ads);
        Assert.Contains("AdMob BannerView " + AdsIds.admobBannerId + ": shown at Top", scene.started);
        Assert.Contains("AdMob InterstitialAd " + AdsIds.admobFullId + ": loading", scene.started);
        Assert.Contains("AdMob RewardBasedVideoAd " + AdsIds.admobRewardId + ": loading", scene.started);
    }

    [Fact]
    public void OnlyTheFirstInterstitialLoadHidesTheLoadingScreenAndCounts()
    {
        // Then reactivates the screen and answers another load, expecting the screen to stay shown
        // and the counter unchanged.
        Assert.Equal(1, scene.startCount);
        Assert.False(Loading.loadScript.gameObject.activeSelf);
        Loading.loadScript.gameObject.SetActive(true);
        int count = Ads.showAdsCount;
        Ads.ads.loadAdMobInterstitial();
        Ad.AnswerLoads();
        Assert.True(Loading.loadScript.gameObject.activeSelf);
        Assert.Equal(count, Ads.showAdsCount);
    }

    [Fact]
    public void ShowAllAdsForcesAdMobWhileNothingIsCountedAndCounts()
    {
        // With showAdsCount at 0, AdMob must show even though Chartboost has an interstitial
        // cached.
        AllAdMobLoaded();
        Chartboost.cacheInterstitial(CBLocation.Default);
        Ads.showAdsCount = 0;
        Ads.ads.showAllAds();
        Assert.Equal(1, Ads.showAdsCount);
        Assert.Contains(AdMobShown, Screen());
        Assert.DoesNotContain(ChartboostShown, Screen());
    }

    [Fact]
    public void InterstitialSlotsAlternateThenTheSpareChartboostAndUnityAdsShow()
    {
        AllAdMobLoaded();
        InterstitialAd spare = Slot("interstitial0");
        // Even passes expect interstitial, odd ones interstitial2, and each AnswerLoads reloads
        // what the last pass used. After four shows the spare is untouched; the fifth uses it, the
        // sixth falls to Chartboost, and the seventh, with Chartboost emptied, to Unity Ads.
        for (int i = 0; i < 4; i++)
        {
            Ad.AnswerLoads();
            InterstitialAd slot = Slot(i % 2 == 0 ? "interstitial" : "interstitial2");
            Ads.ads.showAdMobInterstitial();
            Assert.False(slot.IsLoaded());
        }
        Assert.True(spare.IsLoaded());
        Chartboost.cacheInterstitial(CBLocation.Default);
        Ads.ads.showAdMobInterstitial();
        Assert.False(spare.IsLoaded());
        Assert.DoesNotContain(ChartboostShown, Screen());
        Ads.ads.showAdMobInterstitial();
        Assert.Contains(ChartboostShown, Screen());
        Assert.DoesNotContain(UnityAdsShown, Screen());
        Chartboost.showInterstitial(CBLocation.Default);
        Ads.ads.showAdMobInterstitial();
        Assert.Contains(UnityAdsShown, Screen());
    }

    [Fact]
    public void ShowChartboostFallsBackToAdMobWhenChartboostHasNothing()
    {
        // Chartboost is empty here, so the expected result is rV set to 1 and an AdMob show.
        AllAdMobLoaded();
        Ads.ads.showChartboost();
        Assert.Equal(1, Ads.rV);
        Assert.Contains(AdMobShown, Screen());
    }

    [Fact]
    public void PickingForcesAdMobWhileNothingIsCountedAndNeitherShowsNorCounts()
    {
        Ads.showAdsCount = 0;
        Assert.Equal(1, Ads.ads.getShowAdsIndex());
        Ads.showAdsCount = 1;
        HashSet<int> picks = new HashSet<int>();
        // A hundred random picks miss either value only with negligible chance.
        for (int i = 0; i < 100; i++)
        {
            picks.Add(Ads.ads.getShowAdsIndex());
        }
        Assert.Equal(new HashSet<int> { 0, 1 }, picks);
        Assert.Equal(1, Ads.showAdsCount);
        Assert.Equal("", Screen());
    }

    [Fact]
    public void ShowByIndexSendsZeroToChartboostAndAnyOtherToAdMob()
    {
        AllAdMobLoaded();
        Chartboost.cacheInterstitial(CBLocation.Default);
        // Index 0 goes to Chartboost, and 2, like any index but 0, goes to AdMob.
        Ads.ads.ShowAllAdsByIndex(0);
        Assert.Contains(ChartboostShown, Screen());
        Assert.DoesNotContain(AdMobShown, Screen());
        Ads.ads.ShowAllAdsByIndex(2);
        Assert.Contains(AdMobShown, Screen());
    }

    [Fact]
    public void AdMobOnlyShowsALoadedSlotElseUnityAdsAndReloadsTheSpare()
    {
        AllAdMobLoaded();
        Assert.True(Ads.ads.showAdMobInterstitialOnly());
        Assert.Contains(AdMobShown, Screen());
        NothingLoaded();
        // With no slot loaded the call returns false, falls back to Unity Ads, and leaves the
        // spare loading.
        Assert.False(Ads.ads.showAdMobInterstitialOnly());
        Assert.Contains(UnityAdsShown, Screen());
        Ad.AnswerLoads();
        Assert.True(Slot("interstitial0").IsLoaded());
    }

    [Fact]
    public void ChartboostOnlyShowsChartboostElseNothing()
    {
        AllAdMobLoaded();
        // Chartboost starts empty, so the first call fails. The test expects that call to leave an
        // interstitial cached, because the second call succeeds without any caching in between.
        Assert.False(Ads.ads.showChartboostOnly());
        Assert.DoesNotContain("shown", Screen());
        Assert.True(Ads.ads.showChartboostOnly());
        Assert.Contains(ChartboostShown, Screen());
    }

    [Fact]
    public void ChartboostTestShowsARewardedVideoOrAnInterstitialAtRandom()
    {
        // Caching before each call gives every try something to show, so a hundred tries should
        // see both outcomes.
        for (int i = 0; i < 100; i++)
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
            Ads.ads.showChartboostTest();
        }
        Assert.Contains("Chartboost rewarded video shown at " + CBLocation.Default, Screen());
        Assert.Contains(ChartboostShown, Screen());
    }

    [Fact]
    public void BannerHidesAndShowsAgainAtTheTop()
    {
        Ads.ads.hideAdmob();
        Ads.ads.displayAdmob();
        string banner = "AdMob BannerView " + AdsIds.admobBannerId;
        Assert.Equal(banner + ": hidden\n" + banner + ": shown at Top\n", Screen());
    }

    [Fact]
    public void RewardVideoAddsTheCoinsInEachSceneWhenWatchedToItsEndAndIsAskedForAgainOnClose()
    {
        // Level 0 expects the store's text and level 1 the play UI's. For example, 0 saved coins
        // should show as "5000". A second call finds the video used up, since no load was answered
        // in between.
        foreach (int level in new int[] { 0, 1 })
        {
            Application.loadedLevel = level;
            Ad.AnswerLoads();
            ShowMessage.msg.text.text = "";
            int coins = PlayerPrefs.GetInt("Coins");
            Assert.True(Ads.ads.ShowAdMobRewardVideo());
            Assert.False(Ads.ads.ShowAdMobRewardVideo());
            Assert.Equal("Get 5000 Coins!", ShowMessage.msg.text.text);
            Text shown = level == 0 ? Store.storeScript.coinsText : PlayUI.playUIScript.coinsText;
            Assert.Equal((coins + 5000).ToString(), shown.text);
        }
        Application.loadedLevel = 0;
        Ad.AnswerLoads();
        int before = PlayerPrefs.GetInt("Coins");
        // A skipped video still shows and closes, but must add no coins.
        RewardBasedVideoAd.Instance.skips = true;
        Assert.True(Ads.ads.ShowAdMobRewardVideo());
        RewardBasedVideoAd.Instance.skips = false;
        Assert.Equal(before, PlayerPrefs.GetInt("Coins"));
    }
}
