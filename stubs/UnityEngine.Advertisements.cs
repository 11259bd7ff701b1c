// Stand-in for Unity Ads (UnityEngine.Advertisements): only the members that the UnityAds script calls.
// The console is its screen.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static string gameId;

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
        }

        public static bool IsReady()
        {
            return gameId != null;
        }

        public static void Show()
        {
            Console.WriteLine("Unity Ads video shown for game " + gameId);
        }
    }
}
