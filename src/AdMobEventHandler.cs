/*
 * Static interstitial event handlers that only write a fixed log line. They keep no state and read
 * neither sender nor args, so they can be attached without an instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdMobEventHandler
{

	public static void HandleAdLoaded(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("HandleAdLoaded event received.");
	}

	/// <summary>
	/// No failure reason is logged, since args is taken only as plain EventArgs.
	/// </summary>
	public static void HandleAdFailedToLoad(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("Interstitial Failed to load");
	}

	public static void HandleAdOpened(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("Interstitial Ad Opened");
	}

	public static void HandleAdClosing(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("Interstitial Ad Closing");
	}

	public static void HandleAdClosed(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("Interstitial Ad Closed");
	}

	public static void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		UnityEngine.Debug.Log("Interstitial Ad Left Application");
	}
}
