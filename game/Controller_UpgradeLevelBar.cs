/*
 * Shows an upgrade level as ten bars: yellow for each level reached and black for the rest. The
 * bar images are taken from this object's children, in order, on Start, on enable and before each
 * UpdatePart. UpdatePart reads the saved level for the given truck and part from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UpgradeLevelBar : MonoBehaviour
{
    
    public Image[] LevelBars = new Image[10];
    // Use this for initialization
    void Start()
    {
        UpdateLevelBars();
    }

    void OnEnable()
    {
        UpdateLevelBars();
    }

    void UpdateLevelBars()
    {
        int counter = 0;
        foreach (Transform child in transform)
        {
            // Children fill the slots in hierarchy order, and the array has ten slots, so the
            // layout is expected to have ten child bars.
            LevelBars[counter] = child.GetComponent<Image>();
            counter++;
        }
    }

    public void UpdatePart(int TruckID, TruckUpgradeParts.UpgradeParts UpgradePart)
    {
        int UpgradeLevel = PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Upgrade_" + UpgradePart, 0);
        UpdateLevelBars();
        // A level of 4 colours bars 0-3 yellow and bars 4-9 black. A missing key reads as 0, which
        // leaves every bar black.
        for (int i = 0; i < 10; i++)
        {
            if (i >= UpgradeLevel)
            {
                LevelBars[i].color = Color.black;
            }
            else
            {
                LevelBars[i].color = Color.yellow;
            }
        }
    }
}
