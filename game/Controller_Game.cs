using UnityEngine;
using System.Collections.Generic;


/*
 * Controller_Game 
 * Based on the selected quest (chosen in the MainMenu) a truck and a other objects get instantiated
 * if no quest is selected a free mod starts.
 * Controller_Game have some global vars
 */
public class Controller_Game : MonoBehaviour {

	public delegate void Event_OnGameOver();
	public static event Event_OnGameOver Event_On_Game_Over;

	public Transform FreeModStartPosition;
	public List<GameObject> TruckPrefabs			= new List<GameObject>();
	public List<Controller_LineRenderer> StartPoints= new List<Controller_LineRenderer>(); // Linrenderers that shows the start and way points
	public Manager_Quest QM;
	
	public GameObject UI_ControllerPanel;
	public GameObject UI_QuestPanel;
	public GameObject UI_TagetPanel;
	public Controller_UI_TargetDistance UI_TagetPanelController;
	public Controller_UI_Timer StarTimer;
	/// <summary>
	/// Static so the static GameOver can reach it; it is set again in Start whenever the scene
	/// loads.
	/// </summary>
	public static GameObject UI_GameOverPanel;
	public GameObject PlayerTruck;
		
	public QuestData SelectedQuest;
	public static int SelectedQuestID; 		// selected Quest, 0 means free drive no quest, send from MainMenu to GameScenen
	public static int TruckID;				// selected Truck, send from MainMenu to GameScenen
	public static float GameOverQuestTimer;	// Quest timer to show how many seconds the user need to complete the quest
		
	public static int GameVersion = 5;
	
	private AdvertisingController AC; 		// used to show ads after the map has been loaded
	
	void Start () {

		// load advinsing scrpt for inter stial
		if (GameObject.FindGameObjectWithTag ("AdvertisingController")) {
			AC = GameObject.FindGameObjectWithTag ("AdvertisingController").GetComponent<AdvertisingController>();
		}
		
		// The panel must be active in the scene when this runs, because FindGameObjectWithTag does
		// not find inactive objects; it is hidden right after.
		UI_GameOverPanel = GameObject.FindGameObjectWithTag("GameOverPanel");
		UI_GameOverPanel.SetActive(false);
		ResetGame();
		
	}
	
	public void ResetGame(){
		// free the start and waypoits Linrenderer
		foreach (Controller_LineRenderer StartPoint in StartPoints) {
			StartPoint.GetComponent<LineRenderer>().SetVertexCount(0);
		}
		
		if (GameObject.FindGameObjectWithTag ("ParkingPanelContainer")) {
			GameObject.FindGameObjectWithTag ("ParkingPanelContainer").SetActive (false);
		}
		

		if (PlayerTruck != null) {
			Destroy(PlayerTruck);
		}
		
		GameObject[] Products = GameObject.FindGameObjectsWithTag ("Product");
		foreach (GameObject Product in Products) {
			Destroy(Product);	
		}

		
		// PlayedCount counts every reset, including restarts within one session, and is reported
		// once when the app quits.
		int playerPrefsPlayedCount = PlayerPrefs.GetInt ("PlayedCount", 0);
		PlayerPrefs.SetInt ("PlayedCount", playerPrefsPlayedCount+1);
		
		// Get the selected truck from playerprefes. 0 is the default one
		TruckID = PlayerPrefs.GetInt("SelectedTruckID",0);
		// select quest that has been selected on the mainmenu. default is the first quest -> 1
		SelectedQuestID = PlayerPrefs.GetInt("StartedQuest",1);

		// free drive start no quest, default is set to "1" -> 0 == Free Drive
		if (SelectedQuestID <= 0) {
			
			if(AC != null){
				AC.ShowInterstitialAd();
			}
			
			InstantiateTruck(TruckID, FreeModStartPosition.position, FreeModStartPosition.rotation);
			UI_ControllerPanel.SetActive(true);
			PlayerTruck.transform.position = FreeModStartPosition.transform.position;
			PlayerTruck.transform.rotation = FreeModStartPosition.transform.rotation;

		} else {

			// These writes go to the quest that was active before this reset; the newly selected
			// quest is fetched on the next line and keeps whatever state it already has.
			SelectedQuest.QuestTimer = 0;
			SelectedQuest.QuestStarted = false;
			SelectedQuest.QuestEnded = false;
			SelectedQuest.productLoadingFinished = false;
			
			// Quest IDs are 1-based because 0 means free drive, so ID 1 maps to index 0 in the
			// quest manager.
			SelectedQuest = QM.GetQuestData(SelectedQuestID-1);

			UI_TagetPanel.SetActive(true);
			UI_TagetPanelController.TargetTransform = SelectedQuest.Target;

			StarTimer.SelectedQuest = SelectedQuest;
			StarTimer.Reset();
			
			UI_ControllerPanel.SetActive(false);
			UI_QuestPanel.SetActive(true);
			
			Controller_LineRenderer qStart = SelectedQuest.QuestStartPosition.GetComponent<Controller_LineRenderer>();
			qStart.ShowLineRenderer();
			
			UI_QuestPanel.GetComponent<Controller_QuestPanel>().UpdateQuestPanel(SelectedQuest);
		}
		
		// The "_C" suffix marks plays made while Google Play is connected; both variants carry the
		// same truck and quest IDs.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			AndroidGoogleAnalytics.instance.SendView("TG_PlayGame_Truck_"+ TruckID +"_Quest_"+SelectedQuestID+"_C");
		} else {
			AndroidGoogleAnalytics.instance.SendView("TG_PlayGame_Truck_"+ TruckID +"_Quest_"+SelectedQuestID);
		}
		
		PlayerPrefs.Save();
	}
	
	private void InstantiateTruck(int TruckID, Vector3 StartPosition, Quaternion StartRotation){
		// TruckID must be a valid index into TruckPrefabs.
		PlayerTruck = Instantiate(TruckPrefabs[TruckID], StartPosition, StartRotation) as GameObject;
		PlayerTruck.tag = "Player";
		UI_TagetPanelController.PlayerTruck = PlayerTruck;
	}
	
	void Update () {
		// While the quest panel is still open, the first frame after the quest starts spawns the
		// truck at the quest start, so the truck exists only once QuestStarted is set.
		if(SelectedQuest.QuestStarted == true && SelectedQuest.QuestEnded == false) {
			if(UI_QuestPanel.activeInHierarchy) {
				UI_QuestPanel.SetActive(false);
				UI_ControllerPanel.SetActive(true);
				
				// The truck spawns at the free drive position first and is only moved when the
				// quest has a start position, so a quest without one starts there.
				InstantiateTruck(TruckID, FreeModStartPosition.position, FreeModStartPosition.rotation);
				
				if(SelectedQuest.QuestStartPosition != null) {
					PlayerTruck.transform.position = SelectedQuest.QuestStartPosition.position;
					PlayerTruck.transform.rotation = SelectedQuest.QuestStartPosition.rotation;
				}
			}
			GameOverQuestTimer = SelectedQuest.QuestTimer;		
		}
		
		if(Input.GetKeyUp (KeyCode.Return) || Input.GetKeyUp (KeyCode.Escape)) {
			CloseLevel();
		}
		
	}
	
	public void CloseLevel(){
		
		// for escape pause game
		if(Time.timeScale == 0) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 0;
		}
		
		Debug.Log ("Close Game?");
		
		CloseLevelConfirmed();
	}
	
	public void CloseLevelConfirmed(){
		Time.timeScale = 1;
		// Scene 0 is loaded as the main menu.
		Application.LoadLevel(0);
	}
	
	public static void GameOver(){
		// Finish times are only sent for quests; free drive (ID 0) is never timed.
		if(SelectedQuestID >= 1) {
			// The timer is cast to long, so fractional seconds are dropped, e.g. 42.9 is sent as
			// 42.
			AndroidGoogleAnalytics.instance.SendTiming("GameOver_Truck_"+ TruckID +"_Quest_"+SelectedQuestID, (long)GameOverQuestTimer);
		}
		
		// Listeners run after the game over panel is shown.
		UI_GameOverPanel.SetActive(true);
		
		if (Event_On_Game_Over != null) {
			Event_On_Game_Over();
	    }
	}
	

	// right click on Controller_Game script to clean playerprefs
	[ContextMenu("Clean PlayerPrefs")]
	public void cleanPlayerPrefs(){
		PlayerPrefs.DeleteAll();
	}
	
	void OnApplicationQuit() {
		int playerPrefsPlayedCount = PlayerPrefs.GetInt ("PlayedCount", 0);
		AndroidGoogleAnalytics.instance.SendEvent("OnApplicationQuit", "Statistics", "PlayedCount", playerPrefsPlayedCount);
		PlayerPrefs.Save();
	}
}
