// Stand-in for the ad network behind AdController: an ad is printed, and a rewarded video counts as watched to its end.
using System;

namespace AdNetwork
{
    public static class Ads
    {
        public static void ShowInterstitial() => Console.WriteLine("ad: interstitial shown");

        public static void ShowRewardedVideo(Action onWatched)
        {
            Console.WriteLine("ad: rewarded video shown and watched");
            onWatched();
        }
    }
}
