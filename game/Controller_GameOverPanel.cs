/*
 * Configures the game-over panel each time it becomes active. It finds the ad controller if one
 * exists, schedules an interstitial ad one second later and sets the message from the saved
 * StartedQuest value. It then shows either the chaos or the normal button frame with fresh click
 * handlers. Restart hands control back to the game controller and hides the panel, while the other
 * buttons load another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_GameOverPanel : MonoBehaviour
{
    public Controller_Game GameController;
    public GameObject NormalFrame, ChaosFrame;

    //NormalControls
    public Text N_GameOverInfoText;
    public Button N_RestartButton, N_HomeButton, N_BonusButton, N_GarageButton, N_LoginButton;

    //ChaosMode Controls
    public Button C_RestartButton, C_HomeButton, C_BonusButton;

    AdvertisingController AC;

    void OnEnable ()
    {
        // Chaos layout needs both quest 0 and a connected Google Play session; quest 0 while
        // disconnected still shows the normal frame, though with the fuel message.
        string Mode = "Normal";

        //Search for Ad controller
        if(GameObject.FindGameObjectWithTag("AdvertisingController"))
            AC = GameObject.FindGameObjectWithTag("AdvertisingController").GetComponent<AdvertisingController>();

        //Invoke ad 
        Invoke("ShowAd", 1);
        //Quest 0 is the Chaos Mode
        if (PlayerPrefs.GetInt("StartedQuest", 1) == 0)
        {
            N_GameOverInfoText.text = "Out of Fuel!";
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
                Mode = "Chaos";
        }
        else
        {
            N_GameOverInfoText.text = "To Slow?";
        }

        //Activate the right UI Object
        if (Mode == "Chaos")
        {
            NormalFrame.SetActive(false);
            ChaosFrame.SetActive(true);

            // Listeners are cleared before adding because OnEnable runs on every showing; without
            // this each game over would stack another handler and one click would fire several
            // times.
            C_RestartButton.onClick.RemoveAllListeners();
            C_RestartButton.onClick.AddListener(() => RestartLevel());

            C_HomeButton.onClick.RemoveAllListeners();
            C_HomeButton.onClick.AddListener(() => OpenHomeMenu());

            C_BonusButton.onClick.RemoveAllListeners();
            C_BonusButton.onClick.AddListener(() => GetBonus());
		}
		else
        {
            ChaosFrame.SetActive(false);
            NormalFrame.SetActive(true);

            N_RestartButton.onClick.RemoveAllListeners();
            N_RestartButton.onClick.AddListener(() => RestartLevel());

            N_HomeButton.onClick.RemoveAllListeners();
            N_HomeButton.onClick.AddListener(() => OpenHomeMenu());

            N_BonusButton.onClick.RemoveAllListeners();
            N_BonusButton.onClick.AddListener(() => GetBonus());

            N_GarageButton.onClick.RemoveAllListeners();
            N_GarageButton.onClick.AddListener(() => OpenGarage());
        }
    }

    void ShowAd()
    {
        if (AC != null)
        {
            AC.ShowInterstitialAd();
        }
    }

    void RestartLevel ()
    {
        // Resets the run through the shared game controller, then deactivates this panel so
        // OnEnable runs again at the next game over.
        GameController.ResetGame();
        this.gameObject.SetActive(false);
    }

    void OpenHomeMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    void OpenGarage ()
    {
        Application.LoadLevel("Garage");
    }

    void GetBonus ()
    {
        Application.LoadLevel("Shop");
    }
}
