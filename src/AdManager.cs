/*
 * Chooses and shows full-screen ads from Chartboost, AppLovin, Unity Ads and AdMob, steered by
 * counters and provider ranks kept in PlayerPrefs. Awake sets the static Instance, initializes
 * each SDK and preloads interstitials so later calls can show at once. The startup, pause and
 * general entry points advance a saved counter and pass a slot number to a preference method,
 * which maps it to the provider ranked for that slot. When a provider has nothing ready, its show
 * method falls back along a chain: Chartboost, then AppLovin, then Unity Ads. Those entry points
 * return early when the removeAds preference is "true".
 */
using System;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
	/// <summary>
	/// Singleton reference; it is set by the first instance to run Awake.
	/// </summary>
	public static AdManager Instance;
	/// <summary>
	/// Receives AdPlayUnSuccessful messages from AdCallbackHandler; Awake points it at this
	/// component's own GameObject.
	/// </summary>
	GameObject videoAdAsker;
	/// <summary>
	/// Shown by SeeVideoForMoreTime when no video is ready and hidden by OnCLose; it must be
	/// assigned in the Inspector for those calls to work.
	/// </summary>
	public GameObject NoVideoAvailable;
	/// <summary>
	/// Current AdMob interstitial; initAdmob and RequestInterstitial destroy it and replace it each
	/// time they run.
	/// </summary>
	InterstitialAd interstitial;

	/// <summary>
	/// Keeps the first instance as Instance; later copies remove their GameObject.
	/// </summary>
	void Awake(){
		if(Instance == null)
			Instance = this;
		else
			Destroy(gameObject);
		videoAdAsker = gameObject;

		// GameData.Instance must already be set when this runs, because its unityAdID is read
		// here.
		if (Advertisement.isSupported) { // If the platform is not supported, then isSupported will be false.
			// Otherwise, it will be true and go ahead and initialize.
			Advertisement.Initialize(GameData.Instance.unityAdID, false);
		} else {
			Debug.Log("Platform not supported");
		}
	   // Caching now lets showChartboostAds find an interstitial ready later; AppLovin gets the
	   // same preload.
	   Chartboost.cacheInterstitial(CBLocation.Default);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();

		initAdmob();
	}

	static Action<ShowResult> em = null;

	public void ShowStartupAds(){
		if(PlayerPrefs.GetString(SharedPreferences.removeAds) == "true")
			return;

		if (PlayerPrefs.GetString (SharedPreferences.removeAds) != "true") {
			// Alternates slots across launches. On a fresh save, launch 1 reads 0, becomes 1,
			// shows slot 1 and saves 1; launch 2 reads 1, becomes 2, shows slot 2 and saves 0.
			int OnStartPrefCounter = PlayerPrefs.GetInt("AdsPrefAtStart", 0);
			OnStartPrefCounter += 1;
			if (OnStartPrefCounter == 1)
				AdsPreferrenceAtStart (1);
			else if (OnStartPrefCounter == 2) {
				AdsPreferrenceAtStart (2);
				OnStartPrefCounter = 0;
			}
			PlayerPrefs.SetInt ("AdsPrefAtStart", OnStartPrefCounter);
		}

	}
	/// <summary>
	/// Shows the provider whose stored rank equals i, trying Chartboost before AdMob; if neither
	/// matches, whichever is ranked 1 is shown. With the defaults (Chartboost 2, AdMob 1), i = 1
	/// shows AdMob and i = 2 shows Chartboost. If neither rank is i or 1, nothing is shown.
	/// </summary>
	public void AdsPreferrenceAtStart(int i){
		if(PlayerPrefs.GetString(SharedPreferences.removeAds) == "true")
			return;
		int ChartboostPreference = PlayerPrefs.GetInt(SharedPreferences.CB, 2);
		int AdmobPreference = PlayerPrefs.GetInt(SharedPreferences.AM, 1);

		if(ChartboostPreference == i )
			showChartboostAds();
		else if(AdmobPreference == i)
			ShowAdMobInterstitial();

		else if(ChartboostPreference == 1)
			showChartboostAds();
		else if(AdmobPreference == 1)
			ShowAdMobInterstitial();
	}

	/// <summary>
	/// Alternates on each pause: odd counts (1, 3, ...) show AdMob, even counts show AppLovin. The
	/// counter is saved before the show, so it advances even when no ad appears.
	/// </summary>
	public void ShowAdsAtPause(){
		if(PlayerPrefs.GetString(SharedPreferences.removeAds) == "true")
			return;
			int PauseAdsCounter = PlayerPrefs.GetInt("PauseAdsCounter", 0);
			PauseAdsCounter++;

			PlayerPrefs.SetInt("PauseAdsCounter", PauseAdsCounter);
			if(PauseAdsCounter % 2 == 0){
			showApplovinAds();
			}else{
				ShowAdMobInterstitial();
			}
	}

	/// <summary>
	/// Shows a Unity Ads video when one is ready and returns true; otherwise it runs initialization
	/// again and returns false without showing anything. The result callback only logs, so no
	/// reward comes from this path.
	/// </summary>
	public bool showUnityAds() {
		
		Debug.Log("->Call In UnityAds<-");
		if (Advertisement.IsReady()) {
			Debug.Log("Unity Ads Avaiable.");
			ShowOptions options = new ShowOptions {
				resultCallback = result => {
					Debug.Log(result.ToString());
				}
			};
			Advertisement.Show(null,options);
			return true;
		} else {
			Advertisement.Initialize(GameData.Instance.unityAdID, false);
			return false;
		}
	}

	/// <summary>
	/// Returns true only when a cached Chartboost interstitial was shown. Otherwise it hands off to
	/// showApplovinAds, which may in turn fall back to Unity Ads, and requests a fresh Chartboost
	/// cache. In that case false means only that Chartboost itself did not show.
	/// </summary>
	public bool showChartboostAds() {

		Debug.Log("--!!--CALL IN CHARTBOOST--!!--");
		if (Chartboost.hasInterstitial(CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);
			return true;
		} else {
			showApplovinAds ();
		 Chartboost.cacheInterstitial(CBLocation.Default);
			return false;
		}
	}

	/// <summary>
	/// A new preload is requested right after a show so the next call has one ready; on a miss,
	/// Unity Ads is tried and a preload is still requested.
	/// </summary>
	public bool showApplovinAds() {

		Debug.Log("--!!--CALL IN APPLOVin--!!--");
		if (AppLovin.HasPreloadedInterstitial()) {
			Debug.Log("--!!-- APPLOVin AVAILABLE --!!--");
			AppLovin.ShowInterstitial();

			AppLovin.PreloadInterstitial();
			return true;
		}
		else
		{
			showUnityAds();
			AppLovin.PreloadInterstitial();
			return false;
		}
	}

	/// <summary>
	/// Starts a fresh interstitial request through cacheAdMobInterstitial, then shows the current
	/// interstitial if it is loaded, or requests again if not. It returns true whatever happened.
	/// </summary>
	public bool ShowAdMobInterstitial(){
		Debug.Log("->Call In AdMob<-");
		cacheAdMobInterstitial ();
		if (PlayerPrefs.GetString (SharedPreferences.removeAds) != "true") {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				RequestInterstitial ();
			}
		}
		return true;
	}

	void loadIntersitial(){
	
	}
	/// <summary>
	/// Does nothing when ads are removed; otherwise it replaces the interstitial with one that
	/// starts loading.
	/// </summary>
	public void cacheAdMobInterstitial(){
		if (PlayerPrefs.GetString (SharedPreferences.removeAds) != "true") {
			RequestInterstitial ();
		}
	}

	/// <summary>
	/// Counts general ad requests in AdsCounter. While the count is below the stored videoAdCounter
	/// it shows an interstitial by slot; on reaching that value it shows a Unity Ads video and
	/// resets the count to 0. Example with videoAdCounter 5: calls 1 to 4 show interstitials (slots
	/// 1, 2, 1, 2 on a fresh AdsPrefs) and call 5 shows a video.
	/// </summary>
	public void ShowAds(){

		if(PlayerPrefs.GetString(SharedPreferences.removeAds) != "true"){
			Debug.LogError("SHOW ADS CALLED NOW.");
			PlayerPrefs.SetString(SharedPreferences.showThreeAds,"NO");
			// GetInt returns 0 when the key is missing; AdsCounter is then never below it, so
			// every call goes to Unity Ads.
			int videoAdCounter = PlayerPrefs.GetInt(SharedPreferences.videoAdCounter);
			int AdsCounter = PlayerPrefs.GetInt(SharedPreferences.AdsCounter,0);
			AdsCounter++;
			Debug.Log("Interstitial Ads Counter: \t"+AdsCounter);
			if(AdsCounter < videoAdCounter ){
				int AdsPrefCounter;
				if(PlayerPrefs.GetString(SharedPreferences.showThreeAds) == "NO"){
					AdsPrefCounter = PlayerPrefs.GetInt(SharedPreferences.AdsPrefs,0);
					AdsPrefCounter += 1;
					if(AdsPrefCounter == 1)
						showAdsWithPref(1);
					else{
						showAdsWithPref(2);
						AdsPrefCounter = 0;
					}
					PlayerPrefs.SetInt(SharedPreferences.AdsPrefs,AdsPrefCounter);
				}else{

					AdsPrefCounter = PlayerPrefs.GetInt(SharedPreferences.AdsPrefs,0);
					AdsPrefCounter += 1;
					if(AdsPrefCounter == 1)
						showAdsWithPref(1);
					else if(AdsPrefCounter == 2)
						showAdsWithPref(2);
					else if(AdsPrefCounter == 3){
						showAdsWithPref(3);
						AdsPrefCounter = 0;
					}
					PlayerPrefs.SetInt(SharedPreferences.AdsPrefs,AdsPrefCounter);
				}
			}else{

				showUnityAds();
				AdsCounter = 0;
			}
			PlayerPrefs.SetInt(SharedPreferences.AdsCounter,AdsCounter);
		}
	}


/// <summary>
/// Uses the same rank matching as AdsPreferrenceAtStart, with AppLovin added and the order
/// Chartboost, AppLovin, AdMob; a slot no provider holds falls back to the rank-1 provider. No
/// defaults are passed to GetInt, so before ranks are stored all three read 0 and any i of 1 or
/// more shows nothing.
/// </summary>
public void showAdsWithPref(int i){
		int ChartboostPreference = PlayerPrefs.GetInt(SharedPreferences.CB);
		int AdmobPreference = PlayerPrefs.GetInt(SharedPreferences.AM);
		int ApplovinPreference = PlayerPrefs.GetInt(SharedPreferences.AL);
		if(ChartboostPreference == i )
			showChartboostAds();
		else  if(ApplovinPreference == i )
			showApplovinAds();
		else if(AdmobPreference == i)
			ShowAdMobInterstitial();
		else if(ChartboostPreference == 1)
			showChartboostAds();
		else if(ApplovinPreference == 1)
			showApplovinAds();
		else if(AdmobPreference == 1)
			ShowAdMobInterstitial();
	}

	/// <summary>
	/// Rewarded path: it shows Unity Ads with AdCallbackHandler as the result callback and returns
	/// true. When nothing is ready it shows the NoVideoAvailable panel and returns false. Unlike
	/// showUnityAds it does not initialize again on a miss, and it does not check removeAds.
	/// </summary>
	public bool SeeVideoForMoreTime() {

		ShowOptions options = new ShowOptions {
			resultCallback = AdCallbackHandler
		};
		if(Advertisement.IsReady()) {
			Debug.Log("- Advertisement.isReady is True ");
			Advertisement.Show(null,options);
			return true;
		}else{
			NoVideoAvailable.SetActive(true);
			Debug.Log("- Advertisement.isReady is FALSE ");
			return false;
		}
	}

	public void OnCLose(){
		NoVideoAvailable.SetActive(false);
	}

	/// <summary>
	/// A finished view adds 50 to the stored MyScore. A skipped or failed view sends
	/// AdPlayUnSuccessful to videoAdAsker; by default SendMessage logs an error if no component on
	/// that object has the method.
	/// </summary>
	private void AdCallbackHandler(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("-- Ad Finished. Rewarding player...");
			PlayerPrefs.SetInt("MyScore",PlayerPrefs.GetInt("MyScore")+50);
			break;
		case ShowResult.Skipped:
			Debug.Log("-- Ad Skipped");
			videoAdAsker.SendMessage("AdPlayUnSuccessful");
			break;
		case ShowResult.Failed:
			Debug.Log("-- Ad failed");
			videoAdAsker.SendMessage("AdPlayUnSuccessful");
			break;
		}
	}

	private AdRequest CreateAdRequest(){
		return new AdRequest.Builder().Build();
	}

	/// <summary>
	/// Creates the first AdMob interstitial, attaches the logging handlers and starts loading it;
	/// any earlier instance is destroyed before it is replaced.
	/// </summary>
	private void initAdmob(){
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

		if (this.interstitial != null)
			this.interstitial.Destroy ();

		this.interstitial = new InterstitialAd(adUnitId);

		this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
		this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		this.interstitial.OnAdOpening += HandleInterstitialOpened;
		this.interstitial.OnAdClosed += HandleInterstitialClosed;
		this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		this.interstitial.LoadAd(this.CreateAdRequest());
	
	}
	private void onInterstitialEvent(string eventName, string msg) {
		Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
		this.interstitial.Show ();
	}
	private void onBannerEvent(string eventName, string msg) {
		Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
	}
	private void onRewardedVideoEvent(string eventName, string msg) {
		Debug.Log("handler onRewardedVideoEvent---" + eventName + "  rewarded: " + msg);
	}
	private void onNativeBannerEvent(string eventName, string msg) {
		Debug.Log("handler onAdmobNativeBannerEvent---" + eventName + "   " + msg);
	}
	/// <summary>
	/// These AdMob handlers only log; loading, showing and reloading are driven by the methods
	/// above.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received");

	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}


	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");

	}
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");


	}
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	/// <summary>
	/// Follows the same steps as initAdmob. Each call discards the current interstitial, even one
	/// that has finished loading, and starts a new load.
	/// </summary>
	private void RequestInterstitial(){

		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

		if (this.interstitial != null)
			this.interstitial.Destroy();

		this.interstitial = new InterstitialAd(adUnitId);

		this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
		this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		this.interstitial.OnAdOpening += HandleInterstitialOpened;
		this.interstitial.OnAdClosed += HandleInterstitialClosed;
		this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		this.interstitial.LoadAd(this.CreateAdRequest());

	}
}
