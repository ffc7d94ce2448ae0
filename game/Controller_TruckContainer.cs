using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The card of one truck in the garage's list: shows whether it is owned and selected, and a click
/// shows the truck on the ramp.
/// </summary>
public class Controller_TruckContainer : MonoBehaviour, IPointerClickHandler
{
    public int TruckID;
    public Controller_Garage GarageController;
    public GameObject OwnedMark;
    public GameObject SelectedMark;

    public void CheckTruck()
    {
        OwnedMark.SetActive(PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Owned", 0) == 1);
        SelectedMark.SetActive(PlayerPrefs.GetInt("SelectedTruckID", 0) == TruckID);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GarageController.InstantiateTruck(TruckID);
    }
}
