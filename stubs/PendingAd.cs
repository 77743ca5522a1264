// Part of the ad stand-ins (Unity Ads, Chartboost, AppLovin): an ad that is requested now is there from the
// next frame on, until it is shown.
using System;

namespace UnityEngine
{
    internal class PendingAd
    {
        int readyFrame = int.MaxValue;

        public void Request() => readyFrame = Math.Min(readyFrame, Time.frameCount + 1);

        public bool Ready => Time.frameCount >= readyFrame;

        public void Drop() => readyFrame = int.MaxValue;

        /// <summary>Prints the ad and uses it up, if one is there.</summary>
        public void Show(string shown)
        {
            if (!Ready)
                return;
            Drop();
            Debug.Log(shown);
        }
    }
}
