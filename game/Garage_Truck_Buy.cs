using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Garage card for one truck: a click buys it once if the saved money covers the price, otherwise
/// it opens the money dialog.
/// </summary>
public class Garage_Truck_Buy : MonoBehaviour, IPointerClickHandler {

	public int TruckID;
	public Controller_Garage GarageController;
	public Text BuyValueText;
	public int BuyPrice;


	// Use this for initialization
	void Start () {
	
	}


	public void UpdateData(int TID, Controller_Garage GC)
	{
		TruckID = TID;
		GarageController = GC;


		BuyPrice = GarageController.TruckPrices [TID];

	
		BuyValueText.text = "" + BuyPrice;

	}


	public void BuyTruck()
	{
		//Set this one to player
		PlayerPrefs.SetInt ("SelectedTruckID", TruckID);


	}

	public void OnPointerClick (PointerEventData eventData)
	{
		//Check if not allready owned
		if(PlayerPrefs.GetInt("Truck_L_"+TruckID+"_Owned",0)==0)
		{


		//Check if Player has enought Gold
		int playerMoney = PlayerPrefs.GetInt ("UserMoney", 100);

		// A negative result means too little money; zero still counts as affordable and leaves the
		// player with 0.
		int result = playerMoney - BuyPrice;
		if (result >= 0) 
		{
			//Buy
			PlayerPrefs.SetInt("UserMoney",result);


			//Set Truck as Owned
			PlayerPrefs.SetInt("Truck_L_"+TruckID+"_Owned",1);


			//Instantiate it!
			GarageController.InstantiateTruck(TruckID);

			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Garage", "BuyTruck_OK", "Truck_"+TruckID);
		} 
		else 
			{
			// Nothing is saved on this path, so the truck stays unowned and the money unchanged.
			MoneyDialogController.OpenDialog(BuyPrice, "");
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Garage", "BuyTruck_NoMoney", "Truck_"+TruckID);
			}
		}
		else
		{
			Debug.Log ("Truck allready owned!");
		}
	
	}
}
