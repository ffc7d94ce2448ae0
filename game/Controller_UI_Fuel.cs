using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fuel gauge: the tank's fill and the consumption, as Fuel reports them. An empty tank ends the run.
/// </summary>
public class Controller_UI_Fuel : MonoBehaviour
{
    public static float FuelStatus = 1;
    public static Image FuelProgressBar;
    public static Text FuelConsumptionValue;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("FuelProgressBar"))
        {
            FuelProgressBar = GameObject.FindGameObjectWithTag("FuelProgressBar").GetComponent<Image>();
        }
        if (GameObject.FindGameObjectWithTag("FuelConsumptionValue"))
        {
            FuelConsumptionValue = GameObject.FindGameObjectWithTag("FuelConsumptionValue").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Status is the tank's fill 0..1. The game is over once, when it turns empty.
    /// </summary>
    public static void changeFuelStatus(float Status, float Consumption)
    {
        bool TurnedEmpty = FuelStatus > 0 && Status <= 0;
        FuelStatus = Status;
        if (FuelProgressBar != null)
        {
            FuelProgressBar.rectTransform.localScale = new Vector3(Mathf.Clamp(Status, 0, 1), 1, 1);
        }
        if (FuelConsumptionValue != null)
        {
            FuelConsumptionValue.text = Consumption.ToString("F2");
        }
        if (TurnedEmpty)
        {
            Controller_Game.GameOver();
        }
    }
}
