// Stand-ins for the Google Play plugin that the game calls: SA_Singleton, the sign-in (GooglePlayConnection),
// leaderboards and achievements (GooglePlayManager), and the Play-services bridge component that
// JSUseExample talks to. No service is reached: the player starts signed out, connect() signs in at once,
// and a leaderboard keeps in memory each player's best score, ranked highest first.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One component of T on an object kept across scene loads, made when first asked for.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T current;
    public static T instance
    {
        get
        {
            if ((UnityEngine.Object)current == null)
            {
                GameObject holder = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(holder);
                current = holder.AddComponent<T>();
            }
            return current;
        }
    }
    public static T Instance { get { return instance; } }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState state { get; private set; }
    public static event Action ActionPlayerConnected, ActionPlayerDisconnected;

    public void connect()
    {
        if (state == GPConnectionState.STATE_CONNECTED) return;
        state = GPConnectionState.STATE_CONNECTED;
        Debug.Log("Google Play: connected");
        if (ActionPlayerConnected != null) ActionPlayerConnected();
    }

    public void disconnect()
    {
        state = GPConnectionState.STATE_DISCONNECTED;
        if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
    }

    internal static void Reset()
    {
        state = GPConnectionState.STATE_DISCONNECTED;
        ActionPlayerConnected = ActionPlayerDisconnected = null;
    }
}

public enum GPBoardTimeSpan { TODAY, WEEK, ALL_TIME }
public enum GPCollectionType { GLOBAL, FRIENDS }

public class GooglePlayResult
{
    public bool IsSucceeded;
    public GooglePlayResult(bool succeeded) { IsSucceeded = succeeded; }
}

public class GP_GamesResult : GooglePlayResult
{
    public GP_GamesResult(bool succeeded) : base(succeeded) { }
}

public class GPScore
{
    public int rank;
    public long score;
    public string playerId;
}

public class GooglePlayerTemplate
{
    public string playerId, name;
    public Texture2D icon;
    public bool hasIconImage { get { return icon != null; } }
}

public class GPLeaderBoard
{
    internal Dictionary<string, long> best = new Dictionary<string, long>();

    /// <summary>
    /// Span and collection are ignored in this stub, so every call ranks the same store of each
    /// player's best score, whereas the plugin keeps separate lists for each time span and for the
    /// global and friends collections.
    /// </summary>
    public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection)
    {
        List<KeyValuePair<string, long>> sorted = new List<KeyValuePair<string, long>>(best);
        sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
        return sorted.ConvertAll(p => new GPScore { rank = sorted.IndexOf(p) + 1, score = p.Value, playerId = p.Key });
    }
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        return GetScoresList(span, collection).Find(s => s.playerId == GooglePlayManager.Player.playerId);
    }
    public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
    {
        return GetScoresList(span, collection).Find(s => s.rank == rank);
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static event Action<GP_GamesResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionScoreRequestReceived;
    /// <summary>The player who signs in.</summary>
    public static GooglePlayerTemplate Player;
    static GooglePlayManager() { Reset(); }
    static Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
    static Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();

    /// <summary>The host: a player's score on a leaderboard; only each player's best is kept.</summary>
    public static void AddScore(string leaderboardId, GooglePlayerTemplate player, long score)
    {
        if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new GPLeaderBoard();
        Dictionary<string, long> best = boards[leaderboardId].best;
        players[player.playerId] = player;
        if (!best.ContainsKey(player.playerId) || best[player.playerId] < score) best[player.playerId] = score;
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        bool signedIn = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
        if (signedIn) AddScore(leaderboardId, Player, score);
        Debug.Log("Google Play: score " + score + " to " + leaderboardId + (signedIn ? "" : " refused, signed out"));
        if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_GamesResult(signedIn));
    }

    public void LoadPlayerCenteredScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
    {
        // This stub requests nothing and ignores span, collection and maxResults: the event fires
        // at once and succeeds only when that board already holds a score, while the plugin
        // answers later, after Google Play replies.
        if (ActionScoreRequestReceived != null) ActionScoreRequestReceived(new GooglePlayResult(boards.ContainsKey(leaderboardId)));
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId) { GPLeaderBoard b; return boards.TryGetValue(leaderboardId, out b) ? b : null; }
    public GooglePlayerTemplate GetPlayerById(string playerId) { GooglePlayerTemplate p; return players.TryGetValue(playerId, out p) ? p : null; }
    public void UnlockAchievement(string achievementId) { Debug.Log("Google Play: achievement unlocked " + achievementId); }

    internal static void Reset()
    {
        ActionScoreSubmited = null;
        ActionScoreRequestReceived = null;
        boards.Clear();
        players.Clear();
        Player = new GooglePlayerTemplate { playerId = "player", name = "Player" };
    }
}

/// <summary>
/// The part of the Play-services bridge that JSUseExample's Connect button talks to: it receives
/// "ConnectToPlaySertivce", signs in, and sends "PlayerConnectd" or "PlayerDisconected" back to its object.
/// </summary>
public class GooglePlayServicesBridge : MonoBehaviour
{
    void OnEnable()
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
    }

    void OnDisable()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
    }

    void ConnectToPlaySertivce() { GooglePlayConnection.instance.connect(); }
    void OnPlayerConnected() { SendMessage("PlayerConnectd"); }
    void OnPlayerDisconnected() { SendMessage("PlayerDisconected"); }
}
