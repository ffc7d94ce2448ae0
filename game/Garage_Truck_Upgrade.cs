using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Garage_Truck_Upgrade : MonoBehaviour, IPointerClickHandler {
	//Bar that looks like cell reseption to show up how many points it is in Truck Upgrade
	//Option to update each part of the truck, cost is included

	public int TruckID;
	public Controller_Garage GarageController;

	//Upgrade bars, each has to be 10 points each in array
	public Image[] UpgradeBars;

	//Window itself
	public GameObject UpgradeWindow;

    public void OnPointerClick(PointerEventData eventData)
    {


        //Open / Close Window
        if (UpgradeWindow.activeInHierarchy)
        {
            UpgradeWindow.SetActive(false);
        }
        else
        {
            UpgradeWindow.SetActive(true);
        }



    }
        // Use this for initialization
    void Start () {
		//Hiden in the beginning
		UpgradeWindow.SetActive(false);
	}



	public void UpdateData(int TID, Controller_Garage GC)
	{
		TruckID = TID;
		GarageController = GC;


	}


	//Upgradecount
	void LateUpdate()
	{
		//Add all values that are 1 or more to create a score
		int UpgradeTotal=0;


		// Missing keys read as 0, so a truck with no saved upgrades scores 0.
		UpgradeTotal += PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Upgrade_ENGINE",0);
		UpgradeTotal+= PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Upgrade_TRANSMISSION",0);
		UpgradeTotal+= PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Upgrade_WHEELS",0);
		UpgradeTotal+= PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Upgrade_WEIGHT",0);
		UpgradeTotal+= PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Upgrade_FUELTANK",0);



		//Each upgrade is 1-10 (Avarage value, to get the truck usable this is not realy 100% fair...)
		//So calculate all and then update the bars
		int AverageScore = UpgradeTotal/5;

		//0 = nothing, 5-50 shown as bars
		if(AverageScore>=10)
		{
			//all looks green
			for (int i = 0; i < 10; i++) {

				UpgradeBars[i].color = Color.green;
			}
		}
		else if(AverageScore>=1)
		{
			//Make some green
			for (int i = 0; i < 10; i++) {

					// As many bars as the score turn green; a score of 9 lights nine.
					if(i<AverageScore)
					{
						UpgradeBars[i].color = Color.green;
					}
					else
					{
						UpgradeBars[i].color = Color.gray;
					}
			}

		}
		else
		{
			//Nothing upgraded
			for (int i = 0; i < 10; i++) {

				UpgradeBars[i].color = Color.gray;
			}

		}

	}

}
