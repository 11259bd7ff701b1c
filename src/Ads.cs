/*
 * Manages the game's ads: a top AdMob banner, a three-slot rotation of AdMob interstitials with
 * Chartboost and Unity Ads fallbacks, and a rewarded video that pays coins. Start stores the
 * instance in the static ads field and begins loading all three kinds, so other scripts call
 * through Ads.ads after that. Showing an interstitial from one slot immediately requests another
 * slot, so a loaded ad is ready for the next call. The static showAdsCount and rV decide, and
 * record, which network the random pickers choose.
 */
using UnityEngine;
using ChartboostSDK;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    public const string BANNERID = AdsIds.admobBannerId;
    public const string INTERSID = AdsIds.admobFullId;

    /// <summary>
    /// Set in Start; other scripts reach the ad methods through this field.
    /// </summary>
    public static Ads ads;
    public static bool HasPlayedGame;
    public static bool LoadingAdsShowed = false;

    public RewardBasedVideoAd rewardBasedVideo;

    // We create a banner object globally in this class
    // so that we can use it later to destroy it when we want
    public static BannerView _bannerView;
    /// <summary>
    /// Slots are tried in the order interstitial, interstitial2, interstitial0; the first must
    /// already exist, which Start ensures, before any show or check method runs.
    /// </summary>
    private static InterstitialAd interstitial;
    private static InterstitialAd interstitial2;
    private static InterstitialAd interstitial0;

    /// <summary>
    /// Counts shows from showAllAds, plus one on the first interstitial load; while it is 0 the
    /// pickers force AdMob.
    /// </summary>
    public static int showAdsCount = 0;

    //0 chartboost, 1 admob
    public static bool bFirst = true;
    /// <summary>
    /// Last network choice, 0 for Chartboost and 1 for AdMob; it is also set to 0 when the AdMob
    /// chain falls back to a Chartboost ad.
    /// </summary>
    public static int rV = -1; //different random result
    private static int show3Ads = -1;

    void Start()
    {
        ads = this;
        showAdmob();
        loadAdMobInterstitial();
        loadAdMobRewardVideo();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void loadAdMobRewardVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Handlers are attached to the shared singleton each time this method runs.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
    }

    public void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
    {
        // Adds 5000 to the stored Coins value; a missing key reads as 0, so the first reward
        // stores 5000.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
        // Scene 0 shows the store, so its display is refreshed; any other scene refreshes the play
        // UI instead.
        if (Application.loadedLevel == 0)
        {
            ShowMessage.msg.showMsg("Get 5000 Coins!");
            Store.storeScript.UpdateStore();
        }
        else
        {
            ShowMessage.msg.showMsg("Get 5000 Coins!");
            PlayUI.playUIScript.updatePlayData();
        }
    }

    // Asks for the next video, whether or not the player watched this one to its end.
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
    }

    public bool ShowAdMobRewardVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void showAdmob()
    {
        try
        {
            // A failure here is swallowed, leaving _bannerView at its previous value, which
            // displayAdmob and hideAdmob dereference.
            _bannerView = new BannerView(BANNERID, AdSize.Banner, AdPosition.Top);

            AdRequest request = new AdRequest.Builder().Build();

            _bannerView.LoadAd(request);
        }
        catch (System.Exception)
        {
        }
    }

    //load ad mob first
    public void loadAdMobInterstitial()
    {
        // The old ad object is destroyed before the slot is replaced.
        interstitial?.Destroy();
        interstitial = new InterstitialAd(INTERSID);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
        // The handler is attached to each new object, but it acts only once because of bFirst.
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded2;
    }

    public void loadAdMobInterstitial2()
    {
        interstitial2?.Destroy();
        interstitial2 = new InterstitialAd(INTERSID);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial2.LoadAd(request);
    }

    private bool CheckInterstitialLoaded()
    {
        // No null check here, so interstitial must already have been created.
        if (interstitial.IsLoaded())
        {
            return true;
        }
        if (interstitial2 != null)
        {
            if (interstitial2.IsLoaded())
            {
                return true;
            }
        }

        if (interstitial0 != null)
        {
            if (interstitial0.IsLoaded())
            {
                return true;
            }
        }

        return false;
    }

    public void showAdMobInterstitial()
    {
        //loadAdMob, update global interstitrial2,show interstitial2 ,update interstitial

        if (interstitial.IsLoaded())
        {
            // Showing the main slot refills slot 2, and showing slot 2 or slot 0 refills the main
            // slot, so each show requests exactly one replacement.
            interstitial.Show();
            loadAdMobInterstitial2();
            return;
        }
        if (interstitial2 != null)
        {
            if (interstitial2.IsLoaded())
            {

                interstitial2.Show();
                loadAdMobInterstitial();
                return;
            }
        }
        if (interstitial0 != null)
        {
            if (interstitial0.IsLoaded())
            {

                interstitial0.Show();
                loadAdMobInterstitial();
                return;
            }
        }

        // No AdMob slot is ready, so Chartboost is used if cached and Unity Ads otherwise; then
        // Chartboost is cached again and slot 0 is recreated for next time.
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            rV = 0;
        }
        else
        {
            UnityAds.unityads.ShowAds();
        }
        Chartboost.cacheInterstitial(CBLocation.Default);

        interstitial0?.Destroy();
        interstitial0 = new InterstitialAd(INTERSID);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial0.LoadAd(request);
    }

    //first 
    public void HandleInterstitialLoaded2(object sender, System.EventArgs args)
    {
        // Acts only on the first main-slot load: it raises showAdsCount, so later pickers may
        // choose Chartboost, and hides the loading screen.
        if (bFirst)
        {
            bFirst = false;
            showAdsCount++;
            Loading.loadScript.HideLoadingDeleay();
        }
    }

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
    }

    //call this method to show ads and get random index
    public void showAllAds()
    {
        // Integer Range excludes its upper bound, so rV is 0 or 1 before the first-show override.
        rV = UnityEngine.Random.Range(0, 2);

        if (showAdsCount == 0)
        {
            rV = 1;
        }

        switch (rV)
        {
            case 0:
                showChartboost();
                break;
            case 1:
                showAdMobInterstitial();
                break;
            default:
                showAdMobInterstitial();
                break;
        }
        showAdsCount++;
    }

    public int getShowAdsIndex()
    {
        // Same pick as showAllAds, but it does not raise showAdsCount, so every call returns 1
        // while that count is 0.
        rV = UnityEngine.Random.Range(0, 2);

        if (showAdsCount == 0)
        {
            rV = 1;
        }

        return rV;
    }

    //call this method to show ads by index
    public void ShowAllAdsByIndex(int index)
    {
        // Any index other than 0 goes to AdMob.
        switch (index)
        {
            case 0:
                showChartboost();
                break;
            case 1:
                showAdMobInterstitial();
                break;
            default:
                showAdMobInterstitial();
                break;
        }
    }

    public void showChartboostTest()
    {
        // Picks a Chartboost rewarded video or interstitial with equal odds, without checking that
        // either is cached.
        int a = UnityEngine.Random.Range(0, 2);
        if (a == 1)
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

    public void showChartboost()
    {
        // Requests a fresh main slot when none of the three AdMob slots is loaded.
        if (!CheckInterstitialLoaded())
        {
            loadAdMobInterstitial();
        }
        // With no Chartboost ad cached, it records rV as 1 and runs the AdMob chain instead.
        if (!Chartboost.hasInterstitial(CBLocation.Default))
        {
            rV = 1;
            showAdMobInterstitial();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        // Caches the next Chartboost interstitial whether or not one was shown.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    /// <summary>
    /// Returns true only when an AdMob slot was shown; otherwise it recreates slot 0 and shows
    /// Unity Ads, yet still returns false.
    /// </summary>
    public bool showAdMobInterstitialOnly()
    {
        //loadAdMob, update global interstitrial2,show interstitial2 ,update interstitial

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            loadAdMobInterstitial2();
            return true;
        }
        if (interstitial2 != null)
        {
            if (interstitial2.IsLoaded())
            {
                interstitial2.Show();
                loadAdMobInterstitial();
                return true;
            }
        }
        if (interstitial0 != null)
        {
            if (interstitial0.IsLoaded())
            {
                interstitial0.Show();
                loadAdMobInterstitial();
                return true;
            }
        }

        //load admob, nop: show unity
        interstitial0?.Destroy();
        interstitial0 = new InterstitialAd(INTERSID);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial0.LoadAd(request);

        UnityAds.unityads.ShowAds();
        return false;
    }

    /// <summary>
    /// Returns true only when a Chartboost interstitial was shown; unlike showChartboost it never
    /// falls back to another network.
    /// </summary>
    public bool showChartboostOnly()
    {
        bool result = false;
        if (!CheckInterstitialLoaded())
        {
            loadAdMobInterstitial();            
        }

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            result = true;
        }

        Chartboost.cacheInterstitial(CBLocation.Default);
        return result;
    }

    public void displayAdmob()
    {
        // Needs the _bannerView created by showAdmob.
        _bannerView.Show();
    }

    public void hideAdmob()
    {
        _bannerView.Hide();
    }
}
