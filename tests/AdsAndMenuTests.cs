/*
 * Drives the Boot and MainMenu scenes on the host's simulated clock and checks the game only
 * through log lines, PlayerPrefs and the loaded scene's name. Before each show, the tests make ad
 * networks ready through their arrival hooks (InterstitialArrived, SetReady, AdCached, and
 * onReceiveAd with AdArrived). They then read which network played from the last log line ending
 * in " played". Every test begins with a scene Load, and within a test money and flags carry over,
 * so each assertion depends on the steps before it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsAndMenuTests : GameTest
{
    /// <summary>
    /// FindLast returns null when no line matches, so a null result means no ad has played yet in
    /// the log.
    /// </summary>
    static string LastPlayed() { return Host.Log.FindLast(line => line.EndsWith(" played")); }

    AdvertisingController Boot()
    {
        Load("Boot");
        return Scenes.Ads;
    }

    [Fact]
    public void Boot_SetsUpTheAdNetworksAndOpensTheMainMenuAfterThreeSeconds()
    {
        Boot();
        // 2.9 s is just short of the three-second switch, so Boot is still loaded; the extra 0.2 s
        // crosses it.
        Host.Run(2.9f);
        Assert.Equal("Boot", Application.loadedLevelName);
        Assert.True(Logged("Analytics: tracker YOUR_GA_TRACKER_ID") && Logged("AdMob: init") && Logged("Vungle: init"));
        Host.Run(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Scenes.Ads != null && Scenes.Menu != null);
        // The reward video countdown, seeded at 20 s, runs in the same session.
        Assert.Equal(16, PlayerPrefs.GetInt("LastRewardVideoClickTime"));
    }

    [Fact]
    public void Interstitials_HonourAdFreeAndTheModeAndTakeTheFirstReadyNetwork()
    {
        // All four networks are readied before any show, so which one plays depends only on the
        // controller's gates and order.
        AdvertisingController ads = Boot();
        AndroidAdMobController.instance.InterstitialArrived();
        Advertisement.SetReady(null);
        VungleAndroidManager.AdCached();
        ads.onReceiveAd();
        StartApp.StartAppWrapper.AdArrived();

        PlayerPrefs.SetInt("ADFREE", 1);
        ads.ShowInterstitialAd();
        Assert.Null(LastPlayed());

        PlayerPrefs.SetInt("ADFREE", 0);
        // PlayedCount 4 shows nothing while 3 shows AdMob, so the play count, not readiness,
        // decides here.
        PlayerPrefs.SetInt("PlayedCount", 4);
        ads.ShowInterstitialAd();
        Assert.Null(LastPlayed());
        PlayerPrefs.SetInt("PlayedCount", 3);
        ads.ShowInterstitialAd();
        Assert.Equal("AdMob: interstitial played", LastPlayed());

        // Chaos mode shows one at each call, down the priority order.
        PlayerPrefs.SetInt("StartedQuest", 0);
        ads.ShowInterstitialAd();
        Assert.Equal("Unity Ads: defaultZone played", LastPlayed());
        ads.ShowInterstitialAd();
        Assert.Equal("Vungle: ad played", LastPlayed());
        Assert.True(ads.AnyInterstitialReady());
        ads.ShowInterstitialAd();
        Assert.Equal("StartApp: video played", LastPlayed());
        // Four plays in all: AdMob once, then Unity Ads, Vungle and StartApp once each, so a
        // network that has shown is not picked again in this run.
        Assert.Equal(4, Host.Log.FindAll(line => line.EndsWith(" played")).Count);

        AndroidAdMobController.instance.InAppRequest("coins");
        Assert.True(Logged("Popup: In App Request: In App Request for product Id: coins received"));
        Assert.True(Logged("AdMob: in-app resolution RESOLUTION_SUCCESS"));
    }

    [Fact]
    public void RewardedVideo_PaysForFinishedVideosOnly()
    {
        AdvertisingController ads = Boot();
        Advertisement.SetReady("rewardedVideoZone");
        ads.watchVideoAd();
        Assert.Equal(2000, PlayerPrefs.GetInt("UserMoney"));
        Assert.True(Logged("Popup: Video watch Reward:  0 + 2000 = 2000"));
        // The zone is readied again so that the skipped ending, not an empty zone, is what
        // withholds the 2000.
        Advertisement.SetReady("rewardedVideoZone");
        Advertisement.ViewerEndsAs = ShowResult.Skipped;
        ads.watchVideoAd();
        Assert.Equal(2000, PlayerPrefs.GetInt("UserMoney"));

        // Nothing ready: Unity Ads fails, and nothing is paid.
        ads.watchVideoAd();
        Assert.Equal(2000, PlayerPrefs.GetInt("UserMoney"));

        VungleAndroidManager.AdCached();
        // Closing at 10 s of a 30 s video pays nothing; with no close time the video runs to the
        // end and pays 2000 more, making 4000.
        Vungle.ViewerClosesAfter = 10;
        ads.watchVideoAd();
        Assert.Equal(2000, PlayerPrefs.GetInt("UserMoney"));
        Assert.True(Logged("VungleAdsVideoNotCompleted/Watched:10/30"));
        Vungle.ViewerClosesAfter = double.PositiveInfinity;
        VungleAndroidManager.AdCached();
        ads.watchVideoAd();
        Assert.Equal(4000, PlayerPrefs.GetInt("UserMoney"));

        ads.onReceiveAd();
        StartApp.StartAppWrapper.AdArrived();
        ads.watchVideoAd();
        Assert.Equal(6000, PlayerPrefs.GetInt("UserMoney"));
        Assert.True(Logged("StartAppVideoCompleted"));
        // The next StartApp video is only asked for: nothing is paid until it arrives.
        ads.watchVideoAd();
        Assert.Equal(6000, PlayerPrefs.GetInt("UserMoney"));
    }

    [Fact]
    public void FreeDriveButton_StartsTheChaosDriveOrAsksForTheLoginWithItsOneTimeBonus()
    {
        Load("MainMenu");
        FreeModButton button = GameObject.Find("FreeModButton").GetComponent<FreeModButton>();
        // Not signed in, so the click opens a dialog; NO leaves Google Play disconnected and the
        // menu loaded after 3.1 s.
        button.OnPointerClick(null);
        AndroidDialog.Shown.Answer(AndroidDialogResult.NO);
        Host.Run(3.1f);
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        button.OnPointerClick(null);
        // The player reads the dialog past the click's three seconds before Login.
        Host.Run(3.5f);
        // YES then starts the login; one frame later the 10000 bonus is paid and Game loads in
        // chaos mode, with StartedQuest 0.
        AndroidDialog.Shown.Answer(AndroidDialogResult.YES);
        Host.Step(Frame);
        Assert.Equal(10000, PlayerPrefs.GetInt("UserMoney"));
        Assert.Equal("Game", Application.loadedLevelName);
        // The default of 1 makes this check fail if StartedQuest was never written.
        Assert.Equal(0, PlayerPrefs.GetInt("StartedQuest", 1));

        // Signed in: no dialog, and the bonus is not paid twice.
        PlayerPrefs.SetInt("StartedQuest", 1);
        Load("MainMenu");
        // Cleared so that a non-null Shown afterwards could only come from this click.
        AndroidDialog.Shown = null;
        GameObject.Find("FreeModButton").GetComponent<FreeModButton>().OnPointerClick(null);
        Host.Step(Frame);
        Assert.Null(AndroidDialog.Shown);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("StartedQuest", 1));
        Assert.Equal(10000, PlayerPrefs.GetInt("UserMoney"));
    }

    [Fact]
    public void MainMenu_StartsAnOpenedQuestAndNotALockedOne()
    {
        Load("MainMenu");
        // Quest 2 is locked until Quest_2_Opened is 1, so this start leaves the menu loaded a
        // frame later.
        Scenes.Menu.StartQuest(2);
        Host.Step(Frame);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        PlayerPrefs.SetInt("Quest_2_Opened", 1);
        Scenes.Menu.StartQuest(2);
        Host.Step(Frame);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("StartedQuest"));
    }
}
