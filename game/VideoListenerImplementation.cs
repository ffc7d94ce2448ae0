/*
 * StartApp video listener. Each completed video adds this class's own rewardBonusMoney to
 * UserMoney in PlayerPrefs, saves, shows a popup with the sum and logs an analytics event.
 */
using UnityEngine;

using StartApp;

public class VideoListenerImplementation : StartAppWrapper.VideoListener{
	public static int rewardBonusMoney=2000;	
	public void onVideoCompleted () {
		int OldUserMoney=PlayerPrefs.GetInt("UserMoney");
		int newUserMoney=OldUserMoney+rewardBonusMoney;		
		PlayerPrefs.SetInt("UserMoney",newUserMoney);		
		PlayerPrefs.Save ();
		
		
		AN_PoupsProxy.showMessage("Video watch Reward"," "+OldUserMoney+" + "+rewardBonusMoney+" = "+newUserMoney+"  You can Upgrade your Truck now.");	
		AndroidGoogleAnalytics.instance.SendEvent("Ads", "WatchVideoAd", "StartAppVideoCompleted",1);	
	}
}
