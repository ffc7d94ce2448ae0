using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chaos drive's score: the metres that the Player truck drives, counted afresh for each truck
/// and stopped at game over; submitScore sends the metres of the last game over. Its object is
/// named "ChaosPanelContainer".
/// </summary>
public class Controller_UI_Chaos : MonoBehaviour
{
    public Text ScoreText;
    public float DrivenMeters;

    private GameObject PlayerTruck;
    private Vector3 LastPosition;
    private bool GameOver;
    private float GameOverMeters;

    void OnEnable()
    {
        Controller_Game.Event_On_Game_Over += OnGameOver;
    }

    void OnDisable()
    {
        Controller_Game.Event_On_Game_Over -= OnGameOver;
    }

    void Update()
    {
        GameObject Truck = GameObject.FindGameObjectWithTag("Player");
        if (Truck == null)
        {
            return;
        }
        if (Truck != PlayerTruck)
        {
            PlayerTruck = Truck;
            DrivenMeters = 0;
            GameOver = false;
        }
        else if (!GameOver)
        {
            DrivenMeters += Vector3.Distance(Truck.transform.position, LastPosition);
        }
        LastPosition = Truck.transform.position;
        ScoreText.text = (int)DrivenMeters + " m";
    }

    void OnGameOver()
    {
        GameOver = true;
        GameOverMeters = DrivenMeters;
    }

    public void submitScore(string LeaderboardID)
    {
        SA_Singleton<GooglePlayManager>.instance.SubmitScore(LeaderboardID, (long)GameOverMeters);
    }
}
