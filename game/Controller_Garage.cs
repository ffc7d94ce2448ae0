/*
 * Runs the garage scene. On start it marks the stock truck as owned, links each truck UI container
 * to the truck at the same list index, and spawns the saved selected truck on the central ramp.
 * Picking a truck goes through InstantiateTruck, which swaps the displayed model and shows the
 * upgrade panel for owned trucks or the buy panel otherwise. It then refreshes every container's
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Controller_Garage : MonoBehaviour
{
	//Ramp in the middle so the truck can drive up it
	public GameObject Ramp;
    //Holds the currently displayed truck
	public GameObject ActiveTruck;
    //Buy and Upgrade Panels
    public GameObject BuyPanel, UpgradePanel;
    Garage_Truck_Buy BuyPanelController;
    Garage_Truck_Upgrade UpgradePanelController;

    //List all possible trucks and UIContainers
    //All have to be in the same order!
    public List<GameObject> TruckPrefabs = new List<GameObject>();
    public List<GameObject> TruckUIContainer = new List<GameObject>();
    //Truck Price List
    public int[] TruckPrices = new int[5] { 0, 5000, 10000, 25000, 50000 };

    void Start()
    {
        BuyPanelController = BuyPanel.GetComponent<Garage_Truck_Buy>();
        UpgradePanelController = UpgradePanel.GetComponent<Garage_Truck_Upgrade>();

        //The stock truck is always owned
        PlayerPrefs.SetInt("Truck_L_0_Owned", 1);

        // Containers get their TruckID from their list position, so TruckPrefabs and
        // TruckUIContainer must line up by index; the loop stops at whichever list is shorter.
        for (int i = 0; i < TruckPrefabs.Count; i++)
        {
            if (i < TruckUIContainer.Count)
            {
                Controller_TruckContainer TC = TruckUIContainer[i].GetComponent<Controller_TruckContainer>();
                TC.TruckID = i;
                TC.CheckTruck();
                TC.GarageController = this;

            }
			else
            {
                break;
            }
        }

        if (ActiveTruck == null)
        {
            int SelectedTruckID = PlayerPrefs.GetInt("SelectedTruckID", 0);
            InstantiateTruck(SelectedTruckID);
        }

        // Points the ramp rotator's static transform at this scene's ramp.
        Controller_UI_RampRotator.RotationTransform = Ramp.transform;

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("TG_Garage_C");
        else
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("TG_Garage");
    }

    public void InstantiateTruck(int TruckID)
    {
        if (ActiveTruck != null)
            Destroy(ActiveTruck);

        // The new truck appears above the ramp at height 3 with the ramp's rotation; freezing X
        // and Z position lets physics drop it straight down, and parenting it to the ramp makes it
        // turn with the ramp.
        ActiveTruck = Instantiate(TruckPrefabs[TruckID], new Vector3(Ramp.transform.position.x, 3, Ramp.transform.position.z), Ramp.transform.rotation) as GameObject;

        Rigidbody TruckRB = ActiveTruck.GetComponent<Rigidbody>();
        TruckRB.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

        ActiveTruck.transform.parent = Ramp.transform;

        //Player has bought truck
        if (PlayerPrefs.GetInt("Truck_L_" + TruckID + "_Owned", 0) == 1)
        {
            // Only owned trucks are saved as the selection, so browsing an unowned truck leaves
            // the last owned choice in place.
            PlayerPrefs.SetInt("SelectedTruckID", TruckID);
            BuyPanel.SetActive(false);
            UpgradePanel.SetActive(true);
            UpgradePanelController.UpdateData(TruckID, this);

        }
        //Player hasn't bought the truck
        else
        {
            BuyPanel.SetActive(true);
            UpgradePanel.SetActive(false);
            BuyPanelController.UpdateData(TruckID, this);
        }

        UpdateTruckContainer();
    }

    public void UpdateTruckContainer()
    {
        foreach (GameObject TC in TruckUIContainer)
        {
            Controller_TruckContainer TruckController = TC.GetComponent<Controller_TruckContainer>();
            TruckController.CheckTruck();
        }
    }

    public void BackToMainMenu()
    {
        // Loads the scene at build index 0 rather than by name.
        Application.LoadLevel(0);
    }
}
