/*
 * Starts the free-mode game from the start menu, gated on a Google Play connection. A click when
 * connected initialises the advertising controller and starts the game. Otherwise it opens a login
 * dialog, and choosing Login sets LoginRequested and calls connect. The later connection event
 * calls AddReward, which pays a one-time money bonus recorded in PlayerPrefs and then starts the
 * game. The frame image cycles its fill and cross-fades colours to show each state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FreeModButton : MonoBehaviour, IPointerClickHandler
{

    public bool FreeModFree = false;

    private Controller_StartMenu CSM;

    private Image Frame;

    private AdvertisingController AC;

    private bool ButtonClicked = false;

    private bool LoginRequested = false;

    private int RewardMoney = 10000;
    void Start()
    {
        Frame = this.gameObject.GetComponent<Image>();
        // Start needs an object tagged MenuController that carries Controller_StartMenu, because
        // CSM is used without a check.
        CSM = GameObject.FindGameObjectWithTag("MenuController").GetComponent<Controller_StartMenu>();

        // Overrides any inspector value, which keeps the fill sweep in Update running.
        FreeModFree = true;
        Frame.color = Color.green;
        if (GameObject.FindGameObjectWithTag("AdvertisingController"))
        {
            AC = GameObject.FindGameObjectWithTag("AdvertisingController").GetComponent<AdvertisingController>();
        }
    }

    void OnEnable()
    {
        // The handler is attached only while the button is enabled and removed on disable, so
        // connection events that happen while it is inactive are not received.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
    }
    void OnDisable()
    {
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
    }

    void Update()
    {
        if (FreeModFree)
        {
            // Adds 0.01 per frame and wraps at 1, so the fill sweeps once every 100 frames.
            Frame.fillAmount = Mathf.Repeat(Frame.fillAmount + 0.01f, 1);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!ButtonClicked)
        {
            // Blocks further clicks until clickchange runs 3 s later, on both branches.
            ButtonClicked = true;
            Frame.CrossFadeColor(Color.gray, 2f, true, false);

            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                // Uses the cached controller, or searches again if Start found none. If neither
                // exists, the game starts without advertising setup.
                if (AC != null)
                {
                    AC.InitAdvertisingController();
                }
                else if (GameObject.FindGameObjectWithTag("AdvertisingController"))
                {
                    AC = GameObject.FindGameObjectWithTag("AdvertisingController").GetComponent<AdvertisingController>();
                    AC.InitAdvertisingController();
                }


                CSM.StartFreeModGame();

            }
            else
            {
                Frame.CrossFadeColor(Color.red, 1f, true, false);
                AndroidDialog dialog = AndroidDialog.Create("Not Logged in!", "It looks like you're not logged in!\n Log-in to Play Chaos Mode.\nGet your Log-in Bonus now!\nOne Time $" + RewardMoney + " Game Money Bonus", "Login", "Back");
                dialog.ActionComplete += OnDialogClose;
            }

            Invoke("clickchange", 3f);
        }
    }

    void clickchange()
    {
        ButtonClicked = false;
    }

    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Frame.CrossFadeColor(Color.yellow, 1f, true, false);
                LoginRequested = true;
                // Does not pay the reward; OnPlayerConnected pays it once the connection event
                // arrives with LoginRequested set.
                SA_Singleton<GooglePlayConnection>.Instance.connect();
                break;
            case AndroidDialogResult.NO:
                Frame.CrossFadeColor(Color.red, 1f, true, false);
                break;

        }
    }

    void OnPlayerConnected()
    {
        Debug.Log("OnPlayerConnected ButtonClicked: " + ButtonClicked + " ");
        // Rewards only a connection that Login on this button asked for, however long it takes.
        if (LoginRequested)
        {
            AddReward();
        }
    }

    public void AddReward()
    {
        // The GoogleLoginRewardEarned flag limits the bonus to one payment. Later logins skip the
        // money but still start the game, and Save writes the prefs immediately.
        if(PlayerPrefs.GetInt("GoogleLoginRewardEarned", 0) == 0)
        {
            int Money = PlayerPrefs.GetInt("UserMoney");
            int newMoney = Money + RewardMoney;
            PlayerPrefs.SetInt("UserMoney", newMoney);
            PlayerPrefs.SetInt("GoogleLoginRewardEarned", 1);
            PlayerPrefs.Save();
        }
        CSM.StartFreeModGame();
    }
}
