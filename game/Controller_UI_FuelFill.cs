/*
 * Runs a refuel panel. The plus and minus buttons step a pending top-up fraction, FillRate, by
 * 0.01 of a tank. Each frame, Update redraws the full-tank cost and two progress bars from
 * Controller_UI_Fuel.FuelStatus. The full-fill and close buttons charge the money stored under the
 * "UserMoney" PlayerPrefs key, top up the truck's fuel and hide the panel. While
 * PlayerTruckController is unassigned, Update looks the truck up by the "Player" tag, and both
 * paying paths rely on that lookup. At the price of 200, each 0.01 step adds 2 to the shown cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UI_FuelFill : MonoBehaviour {
	public Button PlusButton;
	public Button MinusButton;
	public Button FullFillButton;
	public Button CloseButton;
	public RectTransform FuelFillProgressBar;
	public RectTransform CurrentFueProgressBar;
	public float FuelFillRate;
	public Text FuelFillCostValue;
	public Text FuelPriceValue;
	public CarController PlayerTruckController;
	/// <summary>
	/// Price of a whole tank; every cost here is a fraction of a tank multiplied by this value.
	/// </summary>
	private int FuelPrice = 200;
	public float FillRate;
	
	void Start () {
		PlusButton.onClick.AddListener(AddFuel);
		MinusButton.onClick.AddListener(RemoveFuel);
		FullFillButton.onClick.AddListener(FullFill);
		CloseButton.onClick.AddListener(ClosePanel);
	}
	
	private void AddFuel () {
		var tempFillValue = (Controller_UI_Fuel.FuelStatus + FillRate);
		Debug.Log ("AddFuel t: " + tempFillValue + " ");
		// The test uses FillRate before the step, which keeps current fuel plus the pending amount
		// just under a full tank; with FuelStatus 0.9, stepping stops once FillRate reaches about
		// 0.09.
		if (tempFillValue < 0.99f) {
			FillRate += 0.01f;
			int CalculatedFuelCost = Mathf.RoundToInt(FillRate * FuelPrice);
			FuelPriceValue.text = "$" + CalculatedFuelCost;
		}
	}
	
	private void FullFill() {
		// This cost is truncated, not rounded, and matches the figure Update shows: FuelStatus 0.3
		// gives 0.7 × 200 = 140.
		int FuelFillCost = (int)(FuelFillRate * FuelPrice);
		int CurrentUserMoney = PlayerPrefs.GetInt ("UserMoney");
		if (FuelFillCost > CurrentUserMoney) {
			MoneyDialogController.OpenDialog(FuelFillCost, "");
			return;
		}
		int FinalUserMoney = CurrentUserMoney - FuelFillCost;
		PlayerPrefs.SetInt ("UserMoney", FinalUserMoney);
		PlayerPrefs.Save ();
		// Fuel goes straight to MaxFuelValue, so any pending FillRate is ignored here and is then
		// reset to 0.
		PlayerTruckController.fuel.CurrentFuelValue = PlayerTruckController.fuel.MaxFuelValue;
		FillRate = 0;
		this.gameObject.SetActive(false);
	}
	
	private void RemoveFuel () {
		// Stops FillRate from stepping below zero, so the shown cost never goes negative.
		if (FillRate >= 0.01f) {
			FillRate -= 0.01f;
			int CalculatedFuelCost = Mathf.RoundToInt(FillRate * FuelPrice);
			FuelPriceValue.text = "$" + CalculatedFuelCost;
		}
		
	}
	
	private void ClosePanel () {
		// Charges for and adds FillRate: 0.25 costs 50 and adds a quarter of MaxFuelValue. The next
		// visit starts from 0; too little money buys nothing and keeps the panel open.
		int FuelFillCost = Mathf.RoundToInt(FillRate * FuelPrice);
		FuelPriceValue.text = "$" + FuelFillCost;
		int CurrentUserMoney = PlayerPrefs.GetInt ("UserMoney");
		if (FuelFillCost > CurrentUserMoney) {
			MoneyDialogController.OpenDialog(FuelFillCost, "");
			return;
		}
		int FinalUserMoney = CurrentUserMoney - FuelFillCost;
		PlayerPrefs.SetInt ("UserMoney", FinalUserMoney);
		PlayerPrefs.Save ();
		
		PlayerTruckController.fuel.CurrentFuelValue = PlayerTruckController.fuel.CurrentFuelValue + PlayerTruckController.fuel.MaxFuelValue * FillRate;
		FillRate = 0;
		
		this.gameObject.SetActive(false);
	}
	
	
	private void Update () {
		if (PlayerTruckController == null) {
			if (GameObject.FindGameObjectWithTag("Player")) {
				GameObject Truck = GameObject.FindGameObjectWithTag("Player");
				PlayerTruckController = Truck.GetComponent<CarController>();
			}
		}
		// FuelStatus is treated as a fraction of a full tank, so the full-fill amount is whatever
		// is missing from 1.
		FuelFillRate = (1f - Controller_UI_Fuel.FuelStatus);
		FuelFillCostValue.text = "" + (int) (FuelFillRate * FuelPrice);
		CurrentFueProgressBar.localScale = new Vector3 (Mathf.Clamp(Controller_UI_Fuel.FuelStatus,0,1),1f,1f);
		// The fill bar shows current fuel plus the pending FillRate, clamped to 0–1, so it runs
		// ahead of the current-fuel bar by the amount being bought.
		FuelFillProgressBar.localScale = new Vector3 (Mathf.Clamp((Controller_UI_Fuel.FuelStatus + FillRate),0,1),1f,1f);
	}
}
