// Stand-in for the AppLovin SDK: no ad service here. After InitializeSdk, a preloaded interstitial is there
// from the next frame on; showing it prints it and uses it up.
using UnityEngine;

public static class AppLovin
{
    static bool initialized;
    static readonly PendingAd interstitial = new PendingAd();

    public static void InitializeSdk() => initialized = true;

    public static void PreloadInterstitial()
    {
        if (initialized)
            interstitial.Request();
    }

    public static bool HasPreloadedInterstitial() => interstitial.Ready;

    public static void ShowInterstitial() => interstitial.Show("[AppLovin] interstitial shown");
}
