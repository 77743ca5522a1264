/*
 * Fetches remote ad and rating settings at startup and stores them in PlayerPrefs for AdManager
 * and other code to read. Start tries up to three configured URLs in turn. The first that answers
 * gives a property list mapping SBR keys to a second URL, and that URL's property list holds the
 * settings. getAdsInformation stores each setting, or a built-in default, and sets didSBRFinish to
 * 1; if all three URLs fail, setDefaultValuesIfWrongURL stores defaults instead. The object
 * survives scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoRatting : MonoBehaviour {
	/// <summary>
	/// Pairs parsed from the first download; maps SBR keys to second-stage URLs.
	/// </summary>
	Dictionary<string,string> ratingDictionary = new Dictionary<string, string>();
	/// <summary>
	/// Settings parsed from the second download.
	/// </summary>
	Dictionary<string,string> ratingDictionary2 = new Dictionary<string, string>();

	/// <summary>
	/// Which of the three server URLs is being tried, from 1 to 3; StartRatting resets it to 1.
	/// </summary>
	int optionCounter = 0 ;

	WWW www;

	public void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	void Start(){
		StartRatting();
	}
	/// <summary>
	/// Coroutines cannot start on an inactive object, so nothing is fetched while the GameObject is
	/// inactive in the hierarchy.
	/// </summary>
	public void StartRatting () {
		optionCounter = 1;
		if(gameObject.activeInHierarchy){
			StartCoroutine (startRatting(GameData.Instance.serverUrl1));
		}
	}
	/// <summary>
	/// On success it moves to the second stage. On error it advances optionCounter and retries with
	/// serverUrl2, then serverUrl3, and after the third failure it stores defaults. Each retry is a
	/// new coroutine, so at most three first-stage requests run.
	/// </summary>
	IEnumerator startRatting(string url) {

		www = new WWW(url);
		yield return www;

		if(string.IsNullOrEmpty(www.error)){
			StartCoroutine(startRattingToSelectedSBR(www));
			Debug.Log("--->> Ratting 1st Success  <<---");
		}
		else{

			Debug.Log(www.error);
			optionCounter ++;
			if(optionCounter == 2)
				StartCoroutine (startRatting (GameData.Instance.serverUrl2));
			else if(optionCounter == 3)
				StartCoroutine (startRatting (GameData.Instance.serverUrl3));
			else
			{
				Debug.LogError("All SBR URLs are WRONG");
				setDefaultValuesIfWrongURL ();
			}
		}
		
	}

	/// <summary>
	/// Uses GameData's SBR key if the first list contains it, otherwise a fixed fallback key, and
	/// downloads the URL stored under that key. If the fallback key is missing too, the indexer
	/// throws KeyNotFoundException and the coroutine ends without storing anything.
	/// </summary>
	IEnumerator startRattingToSelectedSBR(WWW www){

		// getting data on the basis of SBR #
		ratingDictionary = manipulateXMLString(www.text);
		string mySBR = "53";
		if(ratingDictionary.ContainsKey(GameData.Instance.SBR))
		{
			mySBR = GameData.Instance.SBR;
		}
		Debug.LogError("Your SBR# is: \t"+ mySBR);
		string url = ratingDictionary[mySBR];
		WWW wwwFinal = new WWW(url);
		yield return wwwFinal;
		
		// If the second request fails, nothing is stored and didSBRFinish is not set here.
		if(string.IsNullOrEmpty(wwwFinal.error)){
			ratingDictionary2 = manipulateXMLString(wwwFinal.text);
			
			
			Debug.Log("--->> Ratting 2nd Success  <<---");

			getAdsInformation(ratingDictionary2);
		
		}
		
	}

	/// <summary>
	/// Reads each known key, parsing numbers with Int32.Parse (a non-numeric value throws
	/// FormatException) and using a default when a key is absent; then it writes everything to
	/// PlayerPrefs. Provider ranks default to Chartboost 2, AppLovin 1 and AdMob 3, the same as
	/// setDefaultValuesIfWrongURL. It returns true whenever it completes.
	/// </summary>
	bool getAdsInformation(Dictionary<string,string> dictionary){
		
		int chartboostPref;
		if(dictionary.ContainsKey("CB")){
			chartboostPref = System.Int32.Parse(dictionary["CB"]);
		}
		else{
			chartboostPref = 2;
		}

		int applovinPref;
		if(dictionary.ContainsKey("AL")){
			applovinPref = System.Int32.Parse(dictionary["AL"]);
		}
		else{
			applovinPref = 1;
		}
		
		int admobPref;
		if(dictionary.ContainsKey("AM")){
			admobPref = System.Int32.Parse(dictionary["AM"]);
		}
		else{
			admobPref = 3;
		}

		PlayerPrefs.SetInt(SharedPreferences.CB,chartboostPref);
		PlayerPrefs.SetInt(SharedPreferences.AL,applovinPref);
		PlayerPrefs.SetInt(SharedPreferences.AM,admobPref);

		// Provider IDs fall back to the values held in GameData.
		string alID;
		if(dictionary.ContainsKey("AL_ID")){
			alID = dictionary["AL_ID"];
		}
		else{
			alID = GameData.Instance.applovinSDKKey;
		}
		string uaID;
		if(dictionary.ContainsKey("UnityAds_ID")){
			uaID = dictionary["UnityAds_ID"];
		}
		else{
			uaID = GameData.Instance.unityAdID;
		}
		string amID;
		if(dictionary.ContainsKey("Admob_ID_FullScreen")){
			amID = dictionary["Admob_ID_FullScreen"];
		}
		else{
			amID = GameData.Instance.adMobId;
		}
		string cbID;
		if(dictionary.ContainsKey("CB_ID")){
			cbID = dictionary["CB_ID"];
		}
		else{
			cbID = GameData.Instance.chartboostAppId;
		}
		string cbSIG;
		if(dictionary.ContainsKey("CB_SIG")){
			cbSIG = dictionary["CB_SIG"];
		}
		else{
			cbSIG = GameData.Instance.chartboostAppSignature;
		}

		PlayerPrefs.SetString(SharedPreferences.AppLovin_ID,alID);
		PlayerPrefs.SetString(SharedPreferences.UnityAds_ID,uaID);
		PlayerPrefs.SetString(SharedPreferences.AdMobInterstitial_ID,amID);
		PlayerPrefs.SetString(SharedPreferences.Chartboost_ID,cbID);
		PlayerPrefs.SetString(SharedPreferences.Chartboost_SIG,cbSIG);

		
		string canRate,ratetext,showThreeAds,popUpText;
		string ads;
		int videoAdCounter,rateCounter,alertCounterAfterNo,SOcounter,popUpCounter;

		string canShowFbAds;
		
		// The counters and texts below follow the same rule: the server value if its key exists,
		// otherwise a fixed default.
		if(dictionary.ContainsKey("videoAdCounter")){
			videoAdCounter = System.Int32.Parse(dictionary["videoAdCounter"]);
			
		}else{
			videoAdCounter = 5;
		}
		
		if(dictionary.ContainsKey("rateCounter")){
			
			rateCounter = System.Int32.Parse(dictionary["rateCounter"]);
		}
		else{
			
			rateCounter = 99;
		}
		if(dictionary.ContainsKey("alertcounterafterno")){
			
			alertCounterAfterNo = System.Int32.Parse(dictionary["alertcounterafterno"]);
		}
		else{
			
			alertCounterAfterNo = 99;
		}
		if(dictionary.ContainsKey("SOcounter")){
			
			SOcounter = System.Int32.Parse(dictionary["SOcounter"]);
		}
		else{
			
			SOcounter = 5;
			
		}

		if(dictionary.ContainsKey("Ads")){
			ads = dictionary["Ads"];
			Debug.Log("Ads is in PLIST.");
		}else{
			
			ads = "NO";
		}
		
		if(dictionary.ContainsKey("CanRate_")){
			canRate = dictionary["CanRate_"];
		}
		else{
			canRate = "NO";
		}
		
		if(dictionary.ContainsKey("Rate_text")){
			ratetext = dictionary["Rate_text"];
		}else{
			ratetext = "Leave us a review its a big part for us";
		}


//		#################################################
//		#################################################
//
//			\\\\\\\\ How many videoAds And Which You Want\\\\\\
//
//
//		#################################################
//		#################################################
		if(dictionary.ContainsKey("showThreeAds")){
			showThreeAds = dictionary["showThreeAds"];
		}else{
			showThreeAds = "NO";
		}
		
		if(dictionary.ContainsKey("AdsPopUpText")){
			popUpText = dictionary["AdsPopUpText"];
		}else{
			popUpText = "Buy RemoveAds to Support US.";
		}

		if(dictionary.ContainsKey("AdsPopUpCounter")){
			
			popUpCounter = System.Int32.Parse(dictionary["AdsPopUpCounter"]);
		}
		else{
			
			popUpCounter = 50;
			
		}
		if(dictionary.ContainsKey("canShowFBAds")){
			canShowFbAds = dictionary["canShowFBAds"];
		}else{
			canShowFbAds= "NO";
		}

		PlayerPrefs.SetInt(SharedPreferences.videoAdCounter,videoAdCounter);
		PlayerPrefs.SetInt(SharedPreferences.rateCounter,rateCounter);
		PlayerPrefs.SetInt(SharedPreferences.alertcounterafterno,alertCounterAfterNo);
		PlayerPrefs.SetInt(SharedPreferences.SOcounter,SOcounter);
		PlayerPrefs.SetString(SharedPreferences.canRate,canRate);
		PlayerPrefs.SetString(SharedPreferences.SBR_text,ratetext);
		PlayerPrefs.SetString(SharedPreferences.showThreeAds,showThreeAds);
		PlayerPrefs.SetInt(SharedPreferences.AdsPopUpCounter,popUpCounter);
		PlayerPrefs.SetString(SharedPreferences.AdsPopUpText,popUpText);
		PlayerPrefs.SetString(SharedPreferences.canShowFbAds,canShowFbAds);
		
		// Written last, so a value of 1 means every setting above was stored from the server.
		PlayerPrefs.SetInt(SharedPreferences.didSBRFinish,1);
		
		
		return true;
	}
	/// <summary>
	/// Small plist reader. It splits the text on opening &lt;key&gt;, &lt;string&gt; and
	/// &lt;integer&gt; tags, so each piece starts with one tag's contents. Pieces holding
	/// &lt;/key&gt; become keys and pieces holding &lt;/string&gt; or &lt;/integer&gt; become
	/// values, and the i-th key is paired with the i-th value. Example:
	/// "&lt;key&gt;CB&lt;/key&gt;&lt;integer&gt;2&lt;/integer&gt;" splits into "", "CB&lt;/key&gt;"
	/// and "2&lt;/integer&gt;", giving CB → 2.
	/// </summary>
	Dictionary<string,string> manipulateXMLString(string xmlFile){
		
		List<string> keyList = new List<string>();
		List<string> valueList = new List<string>();
		
		Dictionary<string,string> dictionary = new Dictionary<string, string>();
		string  keyForDictionary = string.Empty;
		string  valueForDictionary = string.Empty;
		
		string[] temparray = xmlFile.Split(new string[] {"<key>","<string>","<integer>"},System.StringSplitOptions.None);
		foreach( string iterator in temparray) {
			if(iterator.Contains("</key>")){
				
				keyForDictionary = iterator.Replace("</key>",string.Empty);
				keyForDictionary =keyForDictionary.Trim();
				keyList.Add(keyForDictionary);
			}
			
			if(iterator.Contains("</string>")){
				
				// When the closing </dict> sits in the same piece, the value is cut at the first
				// "</"; an empty value is not added in this case.
				if(iterator.Contains("</dict>")){
					int length = iterator.IndexOf("</");
					string t = iterator;
					if(length > 0){
						t =	t.Substring(0, length);
						t= t.Trim();
						valueList.Add(t);
					}
				}else{
					valueForDictionary = iterator.Replace("</string>",string.Empty);
					valueForDictionary = valueForDictionary.Trim();
					valueList.Add(valueForDictionary);
				}
				
			}
			else if(iterator.Contains("</integer>")){
				
				if(iterator.Contains("</dict>")){
					int length = iterator.IndexOf("</");
					string t = iterator;
					if(length > 0){
						t =	t.Substring(0, length);
						t= t.Trim();
						valueList.Add(t);
					}
				}else{
					valueForDictionary = iterator.Replace("</integer>",string.Empty);
					valueForDictionary = valueForDictionary.Trim();
					valueList.Add(valueForDictionary);
				}
				
			}
		}
		
		// Pairing is by position: more keys than values makes valueList[i] throw
		// ArgumentOutOfRangeException, and a repeated key makes Add throw ArgumentException.
		for(int i=0;i<keyList.Count;i++){
			dictionary.Add(keyList[i],valueList[i]);
		}
		
		return dictionary;
	}
	/// <summary>
	/// Writes the same settings as getAdsInformation from fixed defaults and GameData IDs, but does
	/// not set didSBRFinish.
	/// </summary>
	void setDefaultValuesIfWrongURL(){
		
		PlayerPrefs.SetString(SharedPreferences.AppLovin_ID,GameData.Instance.applovinSDKKey);
		PlayerPrefs.SetString(SharedPreferences.UnityAds_ID,GameData.Instance.unityAdID);
		PlayerPrefs.SetString(SharedPreferences.AdMobInterstitial_ID,GameData.Instance.adMobId);
		PlayerPrefs.SetString(SharedPreferences.Chartboost_ID,GameData.Instance.chartboostAppId);
		PlayerPrefs.SetString(SharedPreferences.Chartboost_SIG,GameData.Instance.chartboostAppSignature);
		PlayerPrefs.SetInt(SharedPreferences.videoAdCounter,5);
		PlayerPrefs.SetInt(SharedPreferences.rateCounter,9);
		PlayerPrefs.SetInt(SharedPreferences.alertcounterafterno,9);
		PlayerPrefs.SetInt(SharedPreferences.SOcounter,5);
		PlayerPrefs.SetString(SharedPreferences.canRate,"NO");
		PlayerPrefs.SetString(SharedPreferences.SBR_text,"Leave us a review its a big part for us");
		
		PlayerPrefs.SetString(SharedPreferences.showThreeAds,"NO");
		PlayerPrefs.SetString(SharedPreferences.AdsPopUpText,"Buy Remove Ads to Support US.");
		PlayerPrefs.SetInt(SharedPreferences.AdsPopUpCounter,50);

		PlayerPrefs.SetString(SharedPreferences.canShowFbAds,"NO");

		PlayerPrefs.SetInt(SharedPreferences.CB,2);
		PlayerPrefs.SetInt(SharedPreferences.AL,1);
		PlayerPrefs.SetInt(SharedPreferences.AM,3);
	}

}
