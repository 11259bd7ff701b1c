// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), AdMob's SDK: only the members that Ads calls.
// A load stays in flight until Ad.AnswerLoads(). The console is its screen.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        Top
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public abstract class Ad
    {
        private static readonly List<Ad> inFlight = new List<Ad>();

        protected string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;

        // Answers every load in flight: each ad is then loaded and raises OnAdLoaded.
        public static void AnswerLoads()
        {
            List<Ad> answered = new List<Ad>(inFlight);
            inFlight.Clear();
            foreach (Ad ad in answered)
            {
                ad.loaded = true;
                ad.OnAdLoaded?.Invoke(ad, EventArgs.Empty);
            }
        }

        // The ad no longer answers nor shows.
        public void Destroy()
        {
            inFlight.Remove(this);
            loaded = false;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Load()
        {
            loaded = false;
            inFlight.Add(this);
            Print("loading");
        }

        // Shows the ad only when it is loaded; it is then no longer loaded.
        protected bool ShowLoaded()
        {
            if (!loaded)
            {
                return false;
            }
            loaded = false;
            Print("shown");
            return true;
        }

        protected void Print(string what)
        {
            Console.WriteLine("AdMob " + GetType().Name + " " + adUnitId + ": " + what);
        }
    }

    public class BannerView : Ad
    {
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
            OnAdLoaded += (sender, args) => Show();
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Print("shown at " + position);
        }

        public void Hide()
        {
            Print("hidden");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            ShowLoaded();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool skips;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        // The player watches the video to its end, unless skips is set by the host, and closes it.
        public void Show()
        {
            if (ShowLoaded())
            {
                if (!skips)
                {
                    OnAdRewarded?.Invoke(this, EventArgs.Empty);
                }
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
