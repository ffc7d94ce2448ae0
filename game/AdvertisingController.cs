/*
 * Sets up analytics and several ad networks, keeps one readiness flag per network that the
 * networks' callbacks update, and on request shows the first ready ad in a fixed priority order.
 * Awake keeps the object alive across scene loads and starts analytics. Start registers the
 * callbacks before it requests the first ads, then loads MainMenu three seconds later. A completed
 * rewarded video adds rewardBonusMoney to the UserMoney PlayerPrefs value and shows a popup.
 * Update counts down a reward-click timer that is also kept in PlayerPrefs.
 */
using UnityEngine;
using StartApp;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdvertisingController : MonoBehaviour{


	/// <summary>
	/// Ad unit id passed to the AdMob controller's Init in Start.
	/// </summary>
	private const string INTERSTISIALS_AD_ID="YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// AdMob flag: set by the interstitial-loaded callback and cleared when the interstitial opens.
	/// </summary>
	bool AdMobInterstisialsAdReady=false;
	/// <summary>
	/// StartApp flag: only onReceiveAd sets it, and the failure, hidden, displayed and clicked
	/// callbacks clear it; both the interstitial and rewarded paths read it.
	/// </summary>
	bool StartAppInterstisialsAdReady=false;
	/// <summary>
	/// Vungle flag: set by the cached-ad event and cleared when an ad ends or is viewed.
	/// </summary>
	bool VungleAdReady =false;
	/// <summary>
	/// Amount credited for a Unity Ads or Vungle video; the StartApp listener uses its own separate
	/// copy of this value.
	/// </summary>
	public static int rewardBonusMoney=2000;	
	public string LastRewardKey;
	/// <summary>
	/// Countdown in seconds, decremented in Update; it starts at 0 until the reset block in Update
	/// loads it.
	/// </summary>
	float LastRewardVideoClickTime=0f;

	void Awake(){
		// Keeps this controller and its ad callbacks alive after LoadMainMenu replaces the scene.
		DontDestroyOnLoad(this.gameObject);
		AndroidGoogleAnalytics.instance.StartTracking ();
		AndroidGoogleAnalytics.instance.SetTrackerID ("YOUR_GA_TRACKER_ID");		
	}

	void  Start(){				

		Invoke ("LoadMainMenu", 3.0f);

		AndroidAdMobController.instance.Init (INTERSTISIALS_AD_ID);		
		AndroidAdMobController.instance.AddKeyword ("game");
		AndroidAdMobController.instance.TagForChildDirectedTreatment (true);
		AndroidAdMobController.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMobController.instance.OnInterstitialOpened += OnInterstisialsOpen;
		AndroidAdMobController.instance.OnAdInAppRequest += OnInAppRequest;
		
		StartAppWrapper.init ();
		// StartApp video completion is handled by VideoListenerImplementation, which pays the
		// reward itself rather than calling back here.
		VideoListenerImplementation videoListenerImplementation = new VideoListenerImplementation ();
		StartAppWrapper.setVideoListener (videoListenerImplementation);		

		// Runs after the AdMob handlers are attached, so the loaded callback from this first
		// request can set the flag.
		InitAdvertisingController ();

		VungleAndroid.init("YOUR_VUNGLE_APP_ID");
		VungleAndroidManager.onCachedAdAvailableEvent +=  () => {
			VungleAdReady=true;
		};	

		Vungle.onAdEndedEvent += () => {			
			VungleAdReady=false;
		};
		
		// The reward needs the whole video, timeWatched >= totalDuration; 28 of 30 seconds only
		// logs "Watched:28/30".
		Vungle.onAdViewedEvent += ( double timeWatched, double totalDuration ) => 
		{			
			VungleAdReady=false;			
			if(timeWatched>=totalDuration){
				VungleAdsVideoCompleted();
			}else{
				AndroidGoogleAnalytics.instance.SendEvent("Ads", "VungleAdsVideoNotCompleted", "Watched:"+timeWatched+"/"+totalDuration, 1);
			}
		};

	}

	void Update(){		
		// The reset key defaults to 1, so this runs on the first frame when the key is missing: it
		// sets the key to 0 and sets both the stored and the in-memory countdown to 20.
		if(PlayerPrefs.GetInt("LastRewardVideoClickTimeReset",1)==1	)	{
			PlayerPrefs.SetInt("LastRewardVideoClickTimeReset", 0);		
			PlayerPrefs.SetInt("LastRewardVideoClickTime", 20);		
			PlayerPrefs.Save ();
			LastRewardVideoClickTime=PlayerPrefs.GetInt("LastRewardVideoClickTime",20);
		}

		// Subtracts the frame time and stores the value cut to an int every frame, so 19.98 is
		// saved as 19.
		if(PlayerPrefs.GetInt("LastRewardVideoClickTimeReset",1)==0	&&LastRewardVideoClickTime>0){			
			LastRewardVideoClickTime-=1.0f*Time.deltaTime;	
			PlayerPrefs.SetInt("LastRewardVideoClickTime", (int)LastRewardVideoClickTime);		
			PlayerPrefs.Save ();
		}
	}

	public void InitAdvertisingController(){			
		StartAppWrapper.loadAd (StartAppWrapper.AdMode.REWARDED_VIDEO);				
		AndroidAdMobController.instance.LoadInterstitialAd ();
	}

	void LoadMainMenu(){		
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Checks AdMob, then Unity Ads' default placement, then StartApp; Vungle is not part of this
	/// check.
	/// </summary>
	public bool AnyInterstitialReady(){
		bool ready=false;
		
		if(AdMobInterstisialsAdReady){
			ready=true;
		} else if (Advertisement.IsReady()) {
			ready=true;
		} else if(StartAppInterstisialsAdReady){
			ready=true;
		} 
		return ready;
	}
	
	/// <summary>
	/// The order is the Unity Ads "rewardedVideoZone" placement, then Vungle, then StartApp.
	/// </summary>
	public bool AnyRewardedVideoReady(){
		bool ready=false;		
		if (Advertisement.IsReady("rewardedVideoZone")) {
			ready=true;		
		} else if(VungleAdReady){
			ready=true;		
		} else if(StartAppInterstisialsAdReady){
			ready=true;		
		}
		return ready;
	}

	void OnInterstisialsLoaded() {
		AdMobInterstisialsAdReady = true;
	}

	void OnInterstisialsOpen() {
		AdMobInterstisialsAdReady = false;

	}

	/// <summary>
	/// Answers an in-app purchase request from an ad by showing a popup and reporting success to
	/// AdMob.
	/// </summary>
	void OnInAppRequest(string productId) {
		AN_PoupsProxy.showMessage ("In App Request", "In App Request for product Id: " + productId + " received");	
		AndroidAdMobController.instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
	}


	//INTERSTITIAL
	public void ShowInterstitialAd(){
		// ADFREE set to a non-zero value turns off all interstitials. When StartedQuest is 0,
		// every call shows an ad; otherwise only a PlayedCount divisible by 3 does (0, 3 and 6
		// show an ad, 4 does not).
		if(PlayerPrefs.GetInt("ADFREE",0)==0){			
			int playedCount=PlayerPrefs.GetInt("PlayedCount",0);

			if(PlayerPrefs.GetInt("StartedQuest",1)==0){
				OKShowAd();
			} else if((playedCount%3) == 0){
				OKShowAd();
			}
		
		}
	}

	/// <summary>
	/// Shows one ad from AdMob, Unity Ads, Vungle or StartApp, in that order, and does nothing if
	/// none is ready. The StartApp branch requests the next rewarded video right after it shows the
	/// current one.
	/// </summary>
	public void OKShowAd(){	
		
		if (AdMobInterstisialsAdReady) {
			AndroidAdMobController.instance.ShowInterstitialAd ();
		} else if (Advertisement.IsReady()) {
			Advertisement.Show ();
		} else if(VungleAdReady){
			VungleAndroid.playAd(false,string.Empty);	
		} else if(StartAppInterstisialsAdReady){
			StartAppWrapper.showAd();		
			StartAppWrapper.loadAd (StartAppWrapper.AdMode.REWARDED_VIDEO);		
		}
	}
	
	
	public void onReceiveAd(){		
		StartAppInterstisialsAdReady =true;		
	}
	
	public void onFailedToReceiveAd(){
		StartAppInterstisialsAdReady =false;		
	}
	
	public void adHidden(){
		StartAppInterstisialsAdReady =false;		
	}
	
	public void adDisplayed(){
		StartAppInterstisialsAdReady =false;		
		
	}
	
	public void adClicked(){
		StartAppInterstisialsAdReady =false;		 
	}
	
	
	//	REWARDED VIDEO


	
	public void watchVideoAd(){			
		// The priority is Unity Ads, Vungle, then StartApp. Events with value 0 record which
		// earlier network was not ready. Vungle pays its reward through the onAdViewedEvent
		// handler in Start, and StartApp pays through its listener.
		if (Advertisement.IsReady("rewardedVideoZone")) {
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoReady",1);
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					if(result==ShowResult.Finished){
						UnityAdsVideoCompleted();
					} else {
						AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoCompleted",0);
					}					
				}
			});		
		} else if(VungleAdReady){
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoReady",0);
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "VungleVideoReady",1);
			VungleAndroid.playAd(false,string.Empty);		
		} else if(StartAppInterstisialsAdReady){
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "VungleVideoReady",0);
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "StartAppVideoReady",1);
			StartAppWrapper.showAd();		
			StartAppWrapper.loadAd (StartAppWrapper.AdMode.REWARDED_VIDEO);		
		} else {
			// When no flag is ready, this still calls Show on the Unity Ads zone; any result other
			// than Finished only logs a 0 event.
			AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoReady",1);
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					if(result==ShowResult.Finished){
						UnityAdsVideoCompleted();				
					} else {
						AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoCompleted",0);
					}	
				}
			});		
		}		
	}
	
	/// <summary>
	/// UserMoney defaults to 0; for example, 500 becomes 2500 and the popup shows " 500 + 2000 =
	/// 2500".
	/// </summary>
	void UnityAdsVideoCompleted(){
		int OldUserMoney=PlayerPrefs.GetInt("UserMoney");
		int newUserMoney=OldUserMoney+rewardBonusMoney;		
		PlayerPrefs.SetInt("UserMoney",newUserMoney);		
		PlayerPrefs.Save ();	
		
		AN_PoupsProxy.showMessage("Video watch Reward"," "+OldUserMoney+" + "+rewardBonusMoney+" = "+newUserMoney+"  You can Upgrade your Truck now.");	

		AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "UnityAdsVideoCompleted",1);
	}
	
	/// <summary>
	/// Same credit as the Unity Ads path, but the analytics event is sent before the popup.
	/// </summary>
	void VungleAdsVideoCompleted(){
		int OldUserMoney=PlayerPrefs.GetInt("UserMoney");
		int newUserMoney=OldUserMoney+rewardBonusMoney;		
		PlayerPrefs.SetInt("UserMoney",newUserMoney);		
		PlayerPrefs.Save ();
				
		AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "VungleAdsVideoCompleted",1);
		
		AN_PoupsProxy.showMessage("Video watch Reward"," "+OldUserMoney+" + "+rewardBonusMoney+" = "+newUserMoney+"  You can Upgrade your Truck now.");
	}

}
