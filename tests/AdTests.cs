/*
 * xUnit tests that start the game with the inherited Launch and Level helpers and drive it through
 * Click, Wait and direct AdManager calls. They then check PlayerPrefs, NotificationManager.Pending
 * and the printed Output. Shown reads that output back as the networks that printed an ad line, in
 * order, so most assertions compare an ad rotation.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.SimpleAndroidNotifications;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Jobs 2 to 9: AdManager's rotation and fallbacks, AdMob's event logging and the reminders.</summary>
public class AdTests : Play
{
    /// <summary>The networks whose ads were shown, in order.</summary>
    string[] Shown => Regex.Matches(Output, @"^\[(Chartboost|AppLovin|Unity Ads|AdMob)\]", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Writes the ranks in argument order: Chartboost, AppLovin, AdMob.
    /// </summary>
    static void Ranks(int chartboost, int appLovin, int adMob)
    {
        PlayerPrefs.SetInt(SharedPreferences.CB, chartboost);
        PlayerPrefs.SetInt(SharedPreferences.AL, appLovin);
        PlayerPrefs.SetInt(SharedPreferences.AM, adMob);
    }

    [Fact]
    public void StartupAdsAlternateBetweenRanksOneAndTwo()
    {
        // There are three launches with Chartboost at rank 1 and AdMob at rank 2, so the startup
        // ad is expected to go 1, 2, 1 across them.
        for (int launch = 0; launch < 3; launch++)
        {
            Launch();
            Ranks(1, 3, 2);
            Click("GameData", "ShowStartupAds");
        }

        Assert.Equal(new[] { "Chartboost", "AdMob", "Chartboost" }, Shown);
    }

    [Fact]
    public void InterstitialsGoByRankAndAVideoPlaysEveryVideoAdCounterCalls()
    {
        Launch();
        Ranks(1, 2, 3);
        // With 3 here, the first two calls show the rank 1 and rank 2 interstitials. The third
        // plays a Unity Ads video and resets AdsCounter to 0.
        PlayerPrefs.SetInt(SharedPreferences.videoAdCounter, 3);
        for (int call = 0; call < 3; call++)
            AdManager.Instance.ShowAds();

        Assert.Equal(new[] { "Chartboost", "AppLovin", "Unity Ads" }, Shown);
        Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.AdsCounter));
    }

    [Fact]
    public void AnUnmatchedRankFallsBackToRankOneElseShowsNothing()
    {
        Launch();
        // No network has rank 2, so the call falls back to rank 1, which is AppLovin. With every
        // rank at 0, neither 2 nor 1 matches and nothing shows.
        Ranks(3, 1, 3);
        AdManager.Instance.showAdsWithPref(2);
        Ranks(0, 0, 0);
        AdManager.Instance.showAdsWithPref(2);

        Assert.Equal(new[] { "AppLovin" }, Shown);
    }

    [Fact]
    public void PauseAdsAlternateAdMobAndAppLovin()
    {
        Launch();
        AdManager.Instance.ShowAdsAtPause();
        AdManager.Instance.ShowAdsAtPause();

        Assert.Equal(new[] { "AdMob", "AppLovin" }, Shown);
    }

    [Fact]
    public void EachMissFallsToTheNextNetworkAndCachesAgain()
    {
        Launch();
        // The first call uses the Chartboost ad cached at launch. The second and third fall to
        // AppLovin and Unity Ads, and the fourth finds nothing ready.
        for (int call = 0; call < 4; call++)
            AdManager.Instance.showChartboostAds();
        // A stub ad requested in one frame is ready from the next, so the Chartboost ad cached
        // again by those misses shows after this frame.
        Wait(1 / 60f);
        AdManager.Instance.showChartboostAds();
        AdManager.Instance.ShowAdMobInterstitial();

        Assert.Equal(new[] { "Chartboost", "AppLovin", "Unity Ads", "Chartboost", "AdMob" }, Shown);
    }

    [Fact]
    public void RemoveAdsTurnsEveryEntryPointOff()
    {
        Launch();
        PlayerPrefs.SetString(SharedPreferences.removeAds, "true");
        AdManager.Instance.ShowStartupAds();
        AdManager.Instance.AdsPreferrenceAtStart(1);
        AdManager.Instance.ShowAdsAtPause();
        AdManager.Instance.ShowAds();
        AdManager.Instance.ShowAdMobInterstitial();

        Assert.Empty(Shown);
        Assert.Equal(0, PlayerPrefs.GetInt("PauseAdsCounter"));
    }

    [Fact]
    public void AFinishedVideoPaysFiftyASkippedOneSendsAdPlayUnSuccessful()
    {
        Level(2);
        // The first finished video pays 50 into MyScore. The second click finds the video used up
        // and opens NoVideoAvailable.
        Click("InGameUI", "WatchVideo");
        Assert.Equal(50, PlayerPrefs.GetInt("MyScore"));

        Click("InGameUI", "WatchVideo");
        Assert.True(AdManager.Instance.NoVideoAvailable.activeSelf);
        AdManager.Instance.OnCLose();
        Assert.False(AdManager.Instance.NoVideoAvailable.activeSelf);

        // Initializes Unity Ads again and waits a frame, so a video is ready for the skipped play.
        AdManager.Instance.showUnityAds();
        Wait(1 / 60f);
        Advertisement.viewerResult = ShowResult.Skipped;
        // viewerResult is static, so the finally block restores it for the other tests.
        try
        {
            Click("InGameUI", "WatchVideo");
        }
        finally
        {
            Advertisement.viewerResult = ShowResult.Finished;
        }
        // A skip sends AdPlayUnSuccessful, which nothing handles, and MyScore stays at 50.
        Assert.Contains("SendMessage AdPlayUnSuccessful has no receiver!", Output);
        Assert.Equal(50, PlayerPrefs.GetInt("MyScore"));
    }

    [Fact]
    public void AdMobHandlersLogTheEventsTheyAreAttachedTo()
    {
        var ad = new InterstitialAd("ad-unit");
        ad.OnAdLoaded += AdMobEventHandler.HandleAdLoaded;
        ad.OnAdOpening += AdMobEventHandler.HandleAdOpened;
        ad.OnAdClosed += AdMobEventHandler.HandleAdClosed;
        ad.LoadAd(new AdRequest.Builder().Build());
        ad.Show();
        // An empty ad unit id makes LoadAd fail and raise OnAdFailedToLoad.
        var failing = new InterstitialAd("");
        failing.OnAdFailedToLoad += AdMobEventHandler.HandleAdFailedToLoad;
        failing.LoadAd(new AdRequest.Builder().Build());

        Assert.Matches("HandleAdLoaded event received.\\s+.*\\s+Interstitial Ad Opened\\s+Interstitial Ad Closed\\s+Interstitial Failed to load", Output);
    }

    [Fact]
    public void RemindersAreScheduledAt5And41HoursAfterCancellingTheOldOnes()
    {
        Launch();
        Click("MyNotification", "ScheduleCustom");
        Click("MyNotification", "ScheduleSimple");
        Assert.Equal(4, NotificationManager.Pending.Count);
        Assert.Equal(NotificationIcon.Heart, NotificationManager.Pending[2].SmallIcon);

        // A new launch is expected to replace the four pending notifications with two reminders,
        // at 5 and 41 hours.
        Launch();
        Assert.Equal(new[] { 5.0, 41.0 }, NotificationManager.Pending.Select(n => n.Delay.TotalHours));
        Assert.All(NotificationManager.Pending, n => Assert.NotEmpty(n.Message));
        Click("MyNotification", "CancelAll");
        Assert.Empty(NotificationManager.Pending);
    }
}
