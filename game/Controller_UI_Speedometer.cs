/*
 * Shows a speed on a dial needle and a numeric label. Both are found by tag in Start and stored in
 * static fields, so callers update them through the static UpdateSpeedometer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UI_Speedometer : MonoBehaviour
{
	
    public static RectTransform SpeedometerArrow;
    public static Text SpeedometerValue;
    public static float SpeedometerSpeed = 0;
    
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("SpeedometerArrow"))
        {
            SpeedometerArrow = GameObject.FindGameObjectWithTag("SpeedometerArrow").GetComponent<RectTransform>();
        }
        if (GameObject.FindGameObjectWithTag("SpeedometerValue"))
        {
            SpeedometerValue = GameObject.FindGameObjectWithTag("SpeedometerValue").GetComponent<Text>();
        }

    }

    public static void UpdateSpeedometer(float Speed)
    {
        // Input speed is multiplied by 4 for display. The needle turns 1.35 degrees clockwise per
        // display unit, capped at 270, so a display speed of 200 reaches the stop. The label is
        // written only if the needle was found.
        SpeedometerSpeed = Speed * 4;
        if (SpeedometerArrow != null)
        {
            float ArrowRotation = Mathf.Clamp(1.35f * SpeedometerSpeed, 0, 270);
            SpeedometerArrow.rotation = Quaternion.Euler(0, 0, -ArrowRotation);
            if (SpeedometerValue != null)
            {
                SpeedometerValue.text = SpeedometerSpeed.ToString("F0");
            }
        }
    }

}
