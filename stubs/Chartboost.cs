// Stand-in for the Chartboost SDK: no ad service here. A cached interstitial is there from the next frame on;
// showing it prints it and uses it up.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        static int readyFrame = int.MaxValue;

        public static void cacheInterstitial(CBLocation location) => readyFrame = Math.Min(readyFrame, Time.frameCount + 1);

        public static bool hasInterstitial(CBLocation location) => Time.frameCount >= readyFrame;

        public static void showInterstitial(CBLocation location)
        {
            if (!hasInterstitial(location))
                return;
            readyFrame = int.MaxValue;
            Debug.Log("[Chartboost] interstitial shown at " + location);
        }
    }
}
