/*
 * Shows a leaderboard window around the current player in chaos mode. When enabled with Google
 * Play connected, it submits the score through the chaos panel after two seconds and requests
 * player-centred scores after three. It then listens for the result. The score-request callback
 * fetches the loaded board and fills the ranking columns starting a few places above the player.
 */
using UnityEngine;

public class Controller_Leaderboard : MonoBehaviour {

    const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public RankingCollumn[] RankingCols;

	private GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;	
	private GPLeaderBoard loadedLeaderBoard;
	/// <summary>
	/// Never assigned, so it keeps the enum's default value.
	/// </summary>
	private GPCollectionType displayCollection;

    Controller_UI_Chaos ChaosController;
    
    void OnEnable()
    {
        ChaosController = GameObject.Find("ChaosPanelContainer").GetComponent<Controller_UI_Chaos>();

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            Invoke("SubmitPlayerScore", 2);
            Invoke("LoadPlayerScores", 3);
            GooglePlayManager.ActionScoreSubmited += OnScoreSubmitted;
            GooglePlayManager.ActionScoreRequestReceived += ActionScoreRequestReceived;
        }
    }

    /// <summary>
    /// Removing handlers that were never added is harmless for C# events, so this pairs with
    /// OnEnable even when the session was offline, and re-enabling never stacks duplicate handlers.
    /// </summary>
    void OnDisable()
    {
        GooglePlayManager.ActionScoreRequestReceived -= ActionScoreRequestReceived;
        GooglePlayManager.ActionScoreSubmited -= OnScoreSubmitted;
    }

    void SubmitPlayerScore()
    {
        ChaosController.submitScore(LEADERBOARD_ID);
    }

    void LoadPlayerScores()
    {
		SA_Singleton<GooglePlayManager>.instance.LoadPlayerCenteredScores( LEADERBOARD_ID, displayTime, displayCollection, 7);
	}

	void OnScoreSubmitted(GP_GamesResult result)
    {
	}

	void ActionScoreRequestReceived (GooglePlayResult obj) {
        loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
        if(loadedLeaderBoard == null)
        {
            print("No Leaderboard found");
            return;
        }
        UpdateScoresDisplay();
	}

    void UpdateScoresDisplay()
    {
        if (loadedLeaderBoard != null)
        {
            int startRankCorrected;
            GPScore pScore = loadedLeaderBoard.GetCurrentPlayerScore(displayTime, displayCollection);

            if (pScore == null)
                startRankCorrected = 1;
            else
            {
                // The window starts four ranks above the player but never below rank 1: rank 10
                // starts at 6, rank 2 starts at 1; the loop then moves down to the first rank that
                // actually has a loaded score.
                startRankCorrected = Mathf.Clamp(pScore.rank - 4, 1, pScore.rank);

                while (loadedLeaderBoard.GetScore(startRankCorrected, displayTime, displayCollection) == null)
                {
                    startRankCorrected++;
                }
            }

            int currentRank = startRankCorrected;

            // Each column takes the next consecutive rank; columns past the loaded scores are
            // cleared, and players not found by ID show as "??" without an icon.
            foreach(RankingCollumn col in RankingCols)
            {
                col.cleardata();

                GPScore GPscore = loadedLeaderBoard.GetScore(currentRank, displayTime, displayCollection);

                if (GPscore != null)
                {
                    GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.GetPlayerById(GPscore.playerId);
                    if (player != null)
                    {
                        if (player.hasIconImage)
                        {
                            col.UpdatePlayerData(GPscore.rank.ToString(), player.name, GPscore.score, player.icon);
                        }
                        else
                        {
                            col.UpdatePlayerData(GPscore.rank.ToString(), player.name, GPscore.score, null);
                        }
                    }
                    else
                    {
                        col.UpdatePlayerData(GPscore.rank.ToString(), "??", GPscore.score, null);
                    }
                }
                else
                {
                    col.cleardata();
                }

                currentRank++;
            }
        }
        else
        {
			foreach (RankingCollumn col in RankingCols)
			{
				col.cleardata();
			}
        }
    }
}
