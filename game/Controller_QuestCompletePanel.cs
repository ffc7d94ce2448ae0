/*
 * Shows the result screen after a quest. OnEnable reads the started quest, rates its finish time
 * into 0 to 3 stars, saves the stars and the next-quest unlock, and sends achievement and timing
 * data. Update then runs the quest timer down to zero over about three seconds while counting the
 * reward up. CalcFinished banks the money, re-enables the buttons and schedules an ad. The star
 * rating and analytics both read the timer before Update starts shrinking it.
 */
using UnityEngine;
using UnityEngine.UI;



public class Controller_QuestCompletePanel : MonoBehaviour
{
    public Controller_Game GameController;

    [Header("Text Componenets")]
    public Text QuestName;
    public Image Star1, Star2, Star3;
    public Text QuestCompleteTime, QuestRewardMoney;

    [Header("Buttons")]
    public Button NextLevelButton;
    public Button RestartButton, HomeButton, BonusButton;
    
    public Manager_Quest QM;
    public QuestData SelectedQuest;
    private int SelectedQuestID, NextQuestID, QuestStars;

    private int RewardedMoney;

    AdvertisingController AC;

    private bool CalculationFinished = true;
    private float CalculationSpeed = 3;

    // Use this for initialization
    void Start ()
    {
        // Registered once in Start instead of OnEnable, so re-showing the panel does not add
        // duplicate handlers.
        NextLevelButton.onClick.AddListener(() => StartNextLevel());
        RestartButton.onClick.AddListener(() => RestartLevel());
        HomeButton.onClick.AddListener(() => OpenHomeMenu());
        BonusButton.onClick.AddListener(() => GetBonus());        
    }

    void OnEnable ()
    {
        if (GameObject.FindGameObjectWithTag("AdvertisingController"))
            AC = GameObject.FindGameObjectWithTag("AdvertisingController").GetComponent<AdvertisingController>();

        QM = GameObject.FindGameObjectWithTag("QuestManager").GetComponent<Manager_Quest>();
        SelectedQuestID = PlayerPrefs.GetInt("StartedQuest", 1);

        //SelectedQuestID must be at least one
        if (SelectedQuestID > 0)
        {
            SelectedQuest = QM.GetQuestData(SelectedQuestID - 1);
        }

        //Calculate the NextQuestID
        NextQuestID = SelectedQuestID + 1;
        // Past the last quest the next ID becomes 0, which StartNextLevel treats as the end of the
        // quest list; with 5 quests, finishing quest 5 gives 6 > 5, so 0.
        if (NextQuestID > QM.Quests.Count)
        {
            NextQuestID = 0;
        }

        QuestName.text = SelectedQuest.QuestName + " Completed";

        // Formats seconds as minutes:seconds, e.g. 75.4 becomes 01:15 sec.
        QuestCompleteTime.text = string.Format("{0:#00}:{1:00} sec.",
                                        (Mathf.Floor(SelectedQuest.QuestTimer / 60)),
                                        (Mathf.Floor(SelectedQuest.QuestTimer) % 60));

        //Temporarly Disable the UI Buttons for the CountDown Animation
        NextLevelButton.interactable = false;
        RestartButton.interactable = false;
        HomeButton.interactable = false;
        BonusButton.interactable = false;

        // Integer math divides before multiplying, so the per-item reward is truncated first: a
        // 1000 reward over 3 deliveries, with 3 delivered, pays 333 * 3 = 999.
        RewardedMoney = SelectedQuest.MoneyReward / SelectedQuest.DeliveryCount * Controller_UI_Freight.FreightCount;

        // Every showing starts with all stars lit; the rating below blacks out the missed ones.
        Star1.color = Color.white;
        Star2.color = Color.white;
        Star3.color = Color.white;

        // Lower times are better. With thresholds of 60, 90 and 120 seconds, a time of 75 fails
        // the 3-star check but passes the 2-star one, so it gets 2 stars, and anything over the
        // 1-star limit gets none. Only earned stars are written, so earlier better results are not
        // cleared.
        if (SelectedQuest.QuestTimer <= SelectedQuest.TimeFor3Stars)
        {
            QuestStars = 3;
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_1", 1);
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_2", 1);
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_3", 1);
        }
        else if ((SelectedQuest.QuestTimer > SelectedQuest.TimeFor3Stars) &&
                 (SelectedQuest.QuestTimer <= SelectedQuest.TimeFor2Stars))
        {
            QuestStars = 2;
            Star3.color = Color.black;
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_1", 1);
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_2", 1);
        }
        else if ((SelectedQuest.QuestTimer > SelectedQuest.TimeFor2Stars) &&
                 (SelectedQuest.QuestTimer <= SelectedQuest.TimeFor1Stars))
        {
            QuestStars = 1;
            Star2.color = Color.black;
            Star3.color = Color.black;
            PlayerPrefs.SetInt("Quest_" + SelectedQuestID + "_Star_1", 1);
        }
        else
        {
            QuestStars = 0;
            Star1.color = Color.black;
            Star2.color = Color.black;
            Star3.color = Color.black;
        }

        //Unlock next quest when we got more then zero stars
        if (QuestStars > 0)
        {
            PlayerPrefs.SetInt("Quest_" + NextQuestID + "_Opened", 1);
            PlayerPrefs.Save();
        }

        // Speed is a third of the timer per second, so the countdown takes about three seconds
        // whatever the quest time was: 90 seconds drains at 30 per second.
        CalculationSpeed = SelectedQuest.QuestTimer / 3;
        CalculationFinished = false;

        int TruckID = PlayerPrefs.GetInt("SelectedTruckID", 0);

        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {        
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_quest_" + SelectedQuestID);
        }

        // Uses the finish time cast to whole seconds, taken before Update starts reducing it.
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendTiming(
            "QuestComplete_Truck_" + TruckID + "_"+ SelectedQuest.QuestName + "_Stars_" + QuestStars
        , (long)SelectedQuest.QuestTimer);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!CalculationFinished)
        {
            if (SelectedQuest.QuestTimer > 0)
            {
                SelectedQuest.QuestTimer -= CalculationSpeed * Time.deltaTime;
                QuestCompleteTime.text = string.Format("{0:#00}:{1:00} sec.",
                                        (Mathf.Floor(SelectedQuest.QuestTimer / 60)),
                                        (Mathf.Floor(SelectedQuest.QuestTimer) % 60));

                // Since CalculationSpeed * 3 equals the starting timer, the lerp fraction runs
                // from 0 to 1: with 60 of 90 seconds left, a third of the reward is shown.
                QuestRewardMoney.text = Mathf.RoundToInt(Mathf.Lerp(0, RewardedMoney, 1 - SelectedQuest.QuestTimer / (CalculationSpeed * 3))).ToString();
            }
            else
            {
                // The flag is set before CalcFinished so the finish step runs only once.
                CalculationFinished = true;
                CalcFinished();
            }
        }
	}

    void CalcFinished()
    {
        SelectedQuest.QuestEnded = true;
        // Clamps the overshoot from the last frame's subtraction, so the time shows 00:00 instead
        // of a negative value.
        SelectedQuest.QuestTimer = 0;
        QuestCompleteTime.text = string.Format("{0:#00}:{1:00} sec.",
                                        (Mathf.Floor(SelectedQuest.QuestTimer / 60)),
                                        (Mathf.Floor(SelectedQuest.QuestTimer) % 60));

        QuestRewardMoney.text = RewardedMoney.ToString();

        // Money is added only here, after the countdown, and saved right away.
        int CurrentMoney = PlayerPrefs.GetInt("UserMoney");
        CurrentMoney += RewardedMoney;
        PlayerPrefs.SetInt("UserMoney", CurrentMoney);
        PlayerPrefs.Save();

        NextLevelButton.interactable = true;
        RestartButton.interactable = true;
        HomeButton.interactable = true;
        BonusButton.interactable = true;

        Invoke("showAd", 0.5f);
    }

    void showAd()
    {
        if (AC != null)
        {
            AC.ShowInterstitialAd();
        }
    }

    void StartNextLevel()
    {
        //When next QuestID is 0(start it assume that the last Quest is was completed and send back to main menu;
        if (NextQuestID == 0)
        {
            Application.LoadLevel("MainMenu");
        }
        else
        {
            //Update Quest ID
            PlayerPrefs.SetInt("StartedQuest", NextQuestID);
            PlayerPrefs.Save();

            GameController.ResetGame();
            CalculationFinished = false;
            this.gameObject.SetActive(false);
        }
    }

    void RestartLevel ()
    {
        GameController.ResetGame();
        CalculationFinished = false;
        this.gameObject.SetActive(false);
    }

    void OpenHomeMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    void GetBonus ()
    {
        Application.LoadLevel("Garage");
    }
}
