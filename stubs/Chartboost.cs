// Stand-in for the Chartboost SDK: no ad service here. A cached interstitial is there from the next frame on;
// showing it prints it and uses it up.
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        static readonly PendingAd interstitial = new PendingAd();

        public static void cacheInterstitial(CBLocation location) => interstitial.Request();

        public static bool hasInterstitial(CBLocation location) => interstitial.Ready;

        public static void showInterstitial(CBLocation location) => interstitial.Show("[Chartboost] interstitial shown at " + location);
    }
}
