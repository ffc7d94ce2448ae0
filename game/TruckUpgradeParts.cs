using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One part's row in the upgrade window: shows the selected truck's level of the part on its bar, and
/// a click buys the next level.
/// </summary>
public class TruckUpgradeParts : MonoBehaviour, IPointerClickHandler
{
    public enum UpgradeParts
    {
        ENGINE,
        TRANSMISSION,
        WHEELS,
        WEIGHT,
        FUELTANK
    }

    public UpgradeParts UpgradePart;
    public Controller_UpgradeLevelBar LevelBar;
    public int UpgradePrice = 1000;
    //The bar has ten points
    private int MaxLevel = 10;

    void OnEnable()
    {
        LevelBar.UpdatePart(PlayerPrefs.GetInt("SelectedTruckID", 0), UpgradePart);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        int TruckID = PlayerPrefs.GetInt("SelectedTruckID", 0);
        string LevelKey = "Truck_L_" + TruckID + "_Upgrade_" + UpgradePart;
        int Level = PlayerPrefs.GetInt(LevelKey, 0);
        if (Level >= MaxLevel)
        {
            return;
        }

        // Money defaults as in Garage_Truck_Buy
        int playerMoney = PlayerPrefs.GetInt("UserMoney", 100);
        if (playerMoney >= UpgradePrice)
        {
            PlayerPrefs.SetInt("UserMoney", playerMoney - UpgradePrice);
            PlayerPrefs.SetInt(LevelKey, Level + 1);
            PlayerPrefs.Save();
            LevelBar.UpdatePart(TruckID, UpgradePart);
        }
        else
        {
            MoneyDialogController.OpenDialog(UpgradePrice, "");
        }
    }
}
