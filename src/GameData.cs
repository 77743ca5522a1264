using UnityEngine;

/// <summary>
/// The settings URLs, this app's SBR number and the ad ids, set on the scene's object. The first
/// instance is kept in Instance and any later copy destroys its object.
/// </summary>
public class GameData : MonoBehaviour {
	public static GameData Instance;

	public string serverUrl1;
	public string serverUrl2;
	public string serverUrl3;
	public string SBR;

	public string unityAdID;
	public string applovinSDKKey;
	public string adMobId;
	public string chartboostAppId;
	public string chartboostAppSignature;

	void Awake(){
		if(Instance == null)
			Instance = this;
		else
			Destroy(gameObject);
	}
}
