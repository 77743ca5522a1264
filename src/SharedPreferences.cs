/// <summary>
/// The PlayerPrefs keys shared by AdManager and DoRatting.
/// </summary>
public class SharedPreferences {
	/// <summary>
	/// The tests store the string "true" here and then expect no ad from any entry point.
	/// </summary>
	public const string removeAds = "removeAds";
	/// <summary>
	/// CB, AM and AL hold integer ranks for Chartboost, AdMob and AppLovin. The tests set them with
	/// SetInt, and rank 1 comes first.
	/// </summary>
	public const string CB = "CB";
	public const string AM = "AM";
	public const string AL = "AL";
	public const string showThreeAds = "showThreeAds";
	/// <summary>
	/// This key holds an int. With 3 stored, the tests expect the third ShowAds call to play a
	/// video and AdsCounter to drop back to 0.
	/// </summary>
	public const string videoAdCounter = "videoAdCounter";
	public const string AdsCounter = "AdsCounter";
	public const string AdsPrefs = "AdsPrefs";
	public const string AppLovin_ID = "AppLovin_ID";
	public const string UnityAds_ID = "UnityAds_ID";
	public const string AdMobInterstitial_ID = "AdMobInterstitial_ID";
	public const string Chartboost_ID = "Chartboost_ID";
	public const string Chartboost_SIG = "Chartboost_SIG";
	public const string rateCounter = "rateCounter";
	public const string alertcounterafterno = "alertcounterafterno";
	public const string SOcounter = "SOcounter";
	public const string canRate = "canRate";
	public const string SBR_text = "SBR_text";
	public const string AdsPopUpText = "AdsPopUpText";
	public const string AdsPopUpCounter = "AdsPopUpCounter";
	public const string canShowFbAds = "canShowFbAds";
	public const string didSBRFinish = "didSBRFinish";
}
