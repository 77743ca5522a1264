// Stand-in for the AppLovin SDK: no ad service here. After InitializeSdk, a preloaded interstitial is there
// from the next frame on; showing it prints it and uses it up.
using System;
using UnityEngine;

public static class AppLovin
{
    static bool initialized;
    static int readyFrame = int.MaxValue;

    public static void InitializeSdk() => initialized = true;

    public static void PreloadInterstitial()
    {
        if (initialized)
            readyFrame = Math.Min(readyFrame, Time.frameCount + 1);
    }

    public static bool HasPreloadedInterstitial() => Time.frameCount >= readyFrame;

    public static void ShowInterstitial()
    {
        if (!HasPreloadedInterstitial())
            return;
        readyFrame = int.MaxValue;
        Debug.Log("[AppLovin] interstitial shown");
    }
}
