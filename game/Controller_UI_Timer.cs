/*
 * Times the selected quest and grades it with stars. While the quest is running, Update advances
 * its timer and drops the rating from three stars toward zero as the timer passes each threshold.
 * It shows the elapsed time and a bar for the time left in the current star band. Start finds the
 * bar and text by tag, or destroys this object when StartedQuest is 0. Losing the last star calls
 * Controller_Game.GameOver. Stars needs at least three images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UI_Timer : MonoBehaviour
{

    public Image TimerProgressBar;
    public Text TimerTextValue;
    public Image[] Stars;

    public QuestData SelectedQuest;
    public int SelectedQuestID;

    public int QuestStars = 3;

    void Start()
    {
        // A missing key reads as 1, so the timer stays unless a 0 has been saved.
        int StartedQuest = PlayerPrefs.GetInt("StartedQuest", 1);
        if (StartedQuest > 0)
        {
            if (GameObject.FindGameObjectWithTag("TimerProgressBar"))
            {
                TimerProgressBar = GameObject.FindGameObjectWithTag("TimerProgressBar").GetComponent<Image>();
            }
            if (GameObject.FindGameObjectWithTag("TimerTextValue"))
            {
                TimerTextValue = GameObject.FindGameObjectWithTag("TimerTextValue").GetComponent<Text>();
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Resets only the rating and star colours. The quest's own timer is left as it is.
    /// </summary>
    public void Reset()
    {
        QuestStars = 3;
        Stars[0].color = Color.white;
        Stars[1].color = Color.white;
        Stars[2].color = Color.white;
    }

    void Update()
    {
        if (SelectedQuest.QuestStarted && !SelectedQuest.QuestEnded)
        {
            SelectedQuest.QuestTimer += 1 * Time.deltaTime;

            float ProgressBarFillAmount = 1;
            float TimeLeft = SelectedQuest.TimeFor1Stars;
            // The else-if chain and the QuestStars checks allow at most one star to be lost per
            // frame. A long frame that skips past two thresholds drops the second star on the next
            // frame.
            if (SelectedQuest.QuestTimer > SelectedQuest.TimeFor3Stars && QuestStars == 3)
            {
                QuestStars = 2;
                Stars[0].color = Color.white;
                Stars[1].color = Color.white;
                Stars[2].color = Color.black;
            }
            else if (SelectedQuest.QuestTimer > SelectedQuest.TimeFor2Stars && QuestStars == 2)
            {
                QuestStars = 1;
                Stars[0].color = Color.white;
                Stars[1].color = Color.black;
                Stars[2].color = Color.black;
            }
            else if (SelectedQuest.QuestTimer > SelectedQuest.TimeFor1Stars && QuestStars == 1)
            {
                QuestStars = 0;
                Stars[0].color = Color.black;
                Stars[1].color = Color.black;
                Stars[2].color = Color.black;
                // Runs once, as QuestStars goes from 1 to 0, because the condition requires
                // QuestStars == 1.
                Controller_Game.GameOver();
            }


            // Each case gives the time left in the current band and divides it by the band length;
            // dividing by length/100 and then by 100 is the same as dividing by the length.
            // Example: TimeFor3Stars 60, TimeFor2Stars 90, timer 75, two stars gives TimeLeft = 30
            // - 15 = 15 and a fill of 15/30 = 0.5.
            switch (QuestStars)
            {
                case 1:
                    TimeLeft = (SelectedQuest.TimeFor1Stars - SelectedQuest.TimeFor2Stars) - (SelectedQuest.QuestTimer - SelectedQuest.TimeFor2Stars);
                    ProgressBarFillAmount = TimeLeft / ((SelectedQuest.TimeFor1Stars - SelectedQuest.TimeFor2Stars) / 100) / 100;
                    break;
                case 2:
                    TimeLeft = (SelectedQuest.TimeFor2Stars - SelectedQuest.TimeFor3Stars) - (SelectedQuest.QuestTimer - SelectedQuest.TimeFor3Stars);
                    ProgressBarFillAmount = TimeLeft / ((SelectedQuest.TimeFor2Stars - SelectedQuest.TimeFor3Stars) / 100) / 100;
                    break;
                case 3:
                    TimeLeft = SelectedQuest.TimeFor3Stars - SelectedQuest.QuestTimer;
                    ProgressBarFillAmount = TimeLeft / (SelectedQuest.TimeFor3Stars / 100) / 100;
                    break;
            }


            if (QuestStars > 0)
            {
                // Shows the elapsed time, not the time left, as minutes:seconds. A timer of 75.4 s
                // shows "01:15 sec.".
                TimerTextValue.text = string.Format("{0:#00}:{1:00} sec.", Mathf.Floor(SelectedQuest.QuestTimer / 60), Mathf.Floor(SelectedQuest.QuestTimer) % 60);
                TimerProgressBar.rectTransform.localScale = new Vector3(Mathf.Clamp(ProgressBarFillAmount, 0, 1), 1, 1);
            }
            else
            {
                TimerTextValue.text = "Time UP";
                TimerProgressBar.rectTransform.localScale = new Vector3(0, 1, 1);
            }

            // After time is up, a quest timer brought back under one second restores three white
            // stars, so the next run starts at the full rating.
            if (QuestStars <= 0 && SelectedQuest.QuestTimer < 1)
            {
                QuestStars = 3;
                Stars[0].color = Color.white;
                Stars[1].color = Color.white;
                Stars[2].color = Color.white;
            }
        }
    }
}
