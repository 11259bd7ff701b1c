// Stand-in for the Chartboost SDK (ChartboostSDK): only the members that Ads calls. A cache fills its
// location at once. The console is its screen.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public static class CBLocation
    {
        public const string Default = "Default";
    }

    public static class Chartboost
    {
        private static readonly HashSet<string> cached = new HashSet<string>();

        public static void cacheInterstitial(string location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(string location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(string location)
        {
            if (cached.Remove(location))
            {
                Console.WriteLine("Chartboost interstitial shown at " + location);
            }
        }

        public static void showRewardedVideo(string location)
        {
            Console.WriteLine("Chartboost rewarded video shown at " + location);
        }
    }
}
