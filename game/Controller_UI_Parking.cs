/*
 * Drives a parking progress bar and a seconds label through static references, so any code can
 * report parking progress with changeParkingStatus without holding this component. OnEnable finds
 * each reference by tag and empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UI_Parking : MonoBehaviour
{
	
    public static Image ParkingProgressBar;
    public static Text ParkingTime;

    void OnEnable()
    {
        // The references are static and outlive this object, so the tag lookup runs only while a
        // reference is still null.
        if (ParkingProgressBar == null)
        {
            if (GameObject.FindGameObjectWithTag("ParkingProgressBar"))
            {
                ParkingProgressBar = GameObject.FindGameObjectWithTag("ParkingProgressBar").GetComponent<Image>();
            }
        }

        if (ParkingTime == null)
        {
            if (GameObject.FindGameObjectWithTag("ParkingTime"))
            {
                ParkingTime = GameObject.FindGameObjectWithTag("ParkingTime").GetComponent<Text>();
            }
        }

        if (ParkingProgressBar != null)
        {
            ParkingProgressBar.rectTransform.localScale = new Vector3(0, 1, 1);
        }
    }

    public static void changeParkingStatus(float Status, int PTime)
    {
        if (ParkingProgressBar != null)
        {
            // The bar fills by scaling X, clamped to 0..1, so a Status of 1.4 shows a full bar.
            // The label is written only when the bar exists.
            ParkingProgressBar.rectTransform.localScale = new Vector3(Mathf.Clamp(Status, 0, 1), 1, 1);
            ParkingTime.text = PTime + " sec.";
        }
    }

}
