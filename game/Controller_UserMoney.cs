/*
 * Animates the displayed money toward the saved balance and plays coin sounds while the number
 * moves. Once a second, checkMoneyDifference compares UserMoney with UserMoneyLastValue, both kept
 * in PlayerPrefs. When the gap allows a step of at least 1, it schedules six UpdateMoney calls,
 * each moving the shown value by a sixth of the gap and saving it. changeMoney, also on the
 * inspector context menu, adds or removes a random amount.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Controller_UserMoney : MonoBehaviour
{

    public Text UserMoneyText;
    public int UserMoney;
    public int LastValue;
    public int UpdateMoneyValue;
    public AudioSource AS;
    public AudioClip CoinPlus;
    public AudioClip CoinMinus;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("checkMoneyDifference", 0f, 1f);
    }

    private void checkMoneyDifference()
    {
        UserMoney = PlayerPrefs.GetInt("UserMoney", 0);
        LastValue = PlayerPrefs.GetInt("UserMoneyLastValue", 0);
        if (LastValue != UserMoney)
        {
            if (LastValue < UserMoney)
            {
                // The step is a sixth of the gap, rounded down by integer division. A gain of 100
                // gives steps of 16, and six of them reach 96. The next check sees a gap of 4,
                // whose step rounds to 0, and shows the exact balance.
                UpdateMoneyValue = ((UserMoney - LastValue) / 6);

            }
            else
            {
                UpdateMoneyValue = ((LastValue - UserMoney) / 6);
            }
            if (UpdateMoneyValue >= 1)
            {
                for (int i = 0; i < 6; i++)
                {
                    // The six calls land at 0 to 0.5 s, so they finish before the next
                    // once-a-second check starts another batch.
                    Invoke("UpdateMoney", 0.1f * i);
                }
            }
            else
            {
                UserMoneyText.text = UserMoney.ToString();
                // Small gaps jump straight to the saved balance and record it as the last shown
                // value.
                PlayerPrefs.SetInt("UserMoneyLastValue", UserMoney);
            }
        }
        else
        {
            UserMoneyText.text = UserMoney.ToString();
            // With no gap left, any coin sound still playing is stopped.
            if (AS.isPlaying)
            {
                AS.Stop();
            }
        }
    }

    private void UpdateMoney()
    {
        int Difference = 0;
        if (LastValue < UserMoney)
        {
            Difference = UserMoney - LastValue;
            if (Difference < UpdateMoneyValue)
            {
                UpdateMoneyValue = Difference;
            }
            // Capping the step at the remaining difference, and clamping, keeps the shown value
            // from passing the saved balance. The decrease branch below mirrors this.
            LastValue = Mathf.Clamp(LastValue + UpdateMoneyValue, LastValue, UserMoney);
            PlayerPrefs.SetInt("UserMoneyLastValue", LastValue);
            
            if (!AS.isPlaying)
            {
                // Rising balance plays the CoinPlus clip; falling plays CoinMinus.
                AS.PlayOneShot(CoinPlus);    
            }
        }
        else if (LastValue > UserMoney)
        {
            Difference = LastValue - UserMoney;
            if (Difference < UpdateMoneyValue)
            {
                UpdateMoneyValue = Difference;
            }
            LastValue = Mathf.Clamp(LastValue - UpdateMoneyValue, UserMoney, LastValue);
            PlayerPrefs.SetInt("UserMoneyLastValue", LastValue);

            if (!AS.isPlaying)
            {
                AS.PlayOneShot(CoinMinus);    
            }
        }
        else
        {
            if (AS.isPlaying)
            {
                AS.Stop();
            }
        }
        UserMoneyText.text = LastValue.ToString();
    }

    [ContextMenu("Change Money")]
    public void changeMoney()
    {
        int Money = PlayerPrefs.GetInt("UserMoney", 100);
        // Random.Range with ints excludes its upper bound. Nine times in ten, or whenever the
        // balance is 0 or less, the method adds 5000-9999; otherwise it subtracts 100-999, but not
        // below 0. A missing key starts at 100.
        if (UnityEngine.Random.Range(0, 10) != 5 || Money <= 0)
        {
            Money += UnityEngine.Random.Range(5000, 10000);
        }
        else
        {
            Money = Mathf.Clamp(Money - UnityEngine.Random.Range(100, 1000), 0, Money + 1000);
        }
        PlayerPrefs.SetInt("UserMoney", Money);
    }

    public void OpenShop()
    {
        Application.LoadLevel("Shop");
    }

}
