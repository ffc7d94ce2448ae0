// Stand-ins for the Android native plugin that the game calls: Google Analytics (AndroidGoogleAnalytics),
// which writes each call as one line to the log, and the native popups (AN_PoupsProxy, AndroidDialog),
// which log what they would show; the host answers a dialog.
using System;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking() { Debug.Log("Analytics: start tracking"); }
    public void SetTrackerID(string trackerID) { Debug.Log("Analytics: tracker " + trackerID); }
    public void SendView(string appScreen) { Debug.Log("Analytics: view " + appScreen); }
    public void SendEvent(string category, string action, string label) { Debug.Log("Analytics: event " + category + "/" + action + "/" + label); }
    public void SendEvent(string category, string action, string label, long value) { Debug.Log("Analytics: event " + category + "/" + action + "/" + label + " " + value); }
    public void SendTiming(string category, long intervalInSeconds) { Debug.Log("Analytics: timing " + category + " " + intervalInSeconds); }
}

public static class AN_PoupsProxy
{
    public static void showMessage(string title, string message) { Debug.Log("Popup: " + title + ": " + message); }
}

public enum AndroidDialogResult { YES, NO, CLOSED }

public class AndroidDialog
{
    /// <summary>The dialog shown last, for the host to answer.</summary>
    public static AndroidDialog Shown;
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidDialog Create(string title, string message, string yes, string no)
    {
        Debug.Log("Dialog: " + title + ": " + message + " [" + yes + " / " + no + "]");
        return Shown = new AndroidDialog();
    }

    /// <summary>The host: the player's answer.</summary>
    public void Answer(AndroidDialogResult result) { if (ActionComplete != null) ActionComplete(result); }
}
