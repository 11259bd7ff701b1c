// The start: does the engine's part (creates the game's scripts, wires their Texts as a scene would,
// lets the ad networks answer), then runs each job of the ad scripts and prints what it gives back.
using System;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each AddComponent runs that script's Start at once, so its static instance is set before the
    /// next line, and the Texts are assigned after Start returns. Ads comes last, so the other
    /// statics already exist when its Start runs.
    /// </summary>
    public static void StartScene()
    {
        new GameObject().AddComponent<Loading>();
        new GameObject().AddComponent<ShowMessage>().text = new Text();
        new GameObject().AddComponent<Store>().coinsText = new Text();
        new GameObject().AddComponent<PlayUI>().coinsText = new Text();
        new GameObject().AddComponent<UnityAds>();
        new GameObject().AddComponent<Ads>();
    }

    public static void Main()
    {
        StartScene();
        Console.WriteLine("1. Ads.ads is set: " + (Ads.ads != null));
        Console.WriteLine("Nothing loaded yet:");
        // No load has been answered yet, so nothing of AdMob's is loaded and the Chartboost cache
        // is empty.
        Console.WriteLine("9. reward video: " + Ads.ads.ShowAdMobRewardVideo());
        Console.WriteLine("5. AdMob only: " + Ads.ads.showAdMobInterstitialOnly());
        Console.WriteLine("6. Chartboost only: " + Ads.ads.showChartboostOnly());

        // The test suite expects answering this first interstitial load to hide the loading screen
        // and set showAdsCount to 1.
        Ad.AnswerLoads();
        Console.WriteLine("2. loading screen shown: " + Loading.loadScript.gameObject.activeSelf
            + ", showAdsCount: " + Ads.showAdsCount);
        for (int i = 0; i < 4; i++)
        {
            Ads.ads.showAllAds();
            Console.WriteLine("3. showAllAds picked " + Ads.rV + ", showAdsCount: " + Ads.showAdsCount);
            // Loads requested during a show stay in flight until answered here, so the next pass
            // finds them loaded.
            Ad.AnswerLoads();
        }
        Console.WriteLine("3. showChartboost, then showAdMobInterstitial:");
        Ads.ads.showChartboost();
        Ads.ads.showAdMobInterstitial();
        // Picking neither shows nor counts; the test suite expects ShowAllAdsByIndex to give 0 to
        // Chartboost and any other index to AdMob.
        int index = Ads.ads.getShowAdsIndex();
        Console.WriteLine("4. picked " + index + ", showAdsCount: " + Ads.showAdsCount);
        Ads.ads.ShowAllAdsByIndex(index);
        Ad.AnswerLoads();
        Console.WriteLine("5. AdMob only: " + Ads.ads.showAdMobInterstitialOnly());
        Console.WriteLine("6. Chartboost only: " + Ads.ads.showChartboostOnly());
        Console.WriteLine("7. Chartboost test:");
        // The Chartboost cache fills at once, so the first test call has an interstitial ready.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Ads.ads.showChartboostTest();
        Ads.ads.showChartboostTest();
        Console.WriteLine("8. banner:");
        Ads.ads.hideAdmob();
        Ads.ads.displayAdmob();

        // loadedLevel is still 0, the store scene, so a watched video should add coins, set the
        // message and update the store's text.
        Console.WriteLine("9. reward video in the store: " + Ads.ads.ShowAdMobRewardVideo() + ", message: "
            + ShowMessage.msg.text.text + ", store shows: " + Store.storeScript.coinsText.text);
        Application.loadedLevel = 1;
        // The video shown above is no longer loaded, and no load has been answered since.
        Console.WriteLine("9. reward video in play, nothing loaded: " + Ads.ads.ShowAdMobRewardVideo());
    }
}
