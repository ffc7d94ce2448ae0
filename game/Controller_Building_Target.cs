using UnityEngine;

/// <summary>
/// The target building of a quest, where a delivery ends: the loaded truck parks in its trigger for
/// ParkingTime seconds, then the quest complete panel shows.
/// </summary>
public class Controller_Building_Target : MonoBehaviour
{
    public Building.BuildingType buildingType;
    //Panels are set in the Inspector, because inactive objects can't be found by tag
    public GameObject ParkingPanel;
    public GameObject QuestCompletePanel;
    public float ParkingTime = 3;

    private bool Parking;
    private float ParkedTime;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && IsDeliveryHere())
        {
            Parking = true;
            ParkedTime = 0;
            ParkingPanel.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving early hides the panel; the count starts again on the next entry.
        if (other.CompareTag("Player") && Parking)
        {
            Parking = false;
            ParkingPanel.SetActive(false);
        }
    }

    void Update()
    {
        if (Parking)
        {
            ParkedTime += Time.deltaTime;
            if (ParkedTime >= ParkingTime)
            {
                Parking = false;
                ParkingPanel.SetActive(false);
                QuestCompletePanel.SetActive(true);
            }
            else
            {
                Controller_UI_Parking.changeParkingStatus(ParkedTime / ParkingTime, Mathf.CeilToInt(ParkingTime - ParkedTime));
            }
        }
    }

    /// <summary>
    /// True when the selected quest ends here, is running, has its products loaded and the truck
    /// carries some of them.
    /// </summary>
    bool IsDeliveryHere()
    {
        int SelectedQuestID = PlayerPrefs.GetInt("StartedQuest", 1);
        if (SelectedQuestID <= 0)
        {
            return false;
        }
        Manager_Quest QM = GameObject.FindGameObjectWithTag("QuestManager").GetComponent<Manager_Quest>();
        QuestData SelectedQuest = QM.GetQuestData(SelectedQuestID - 1);
        return SelectedQuest.Target == transform && SelectedQuest.QuestStarted && !SelectedQuest.QuestEnded && SelectedQuest.productLoadingFinished
            && Controller_UI_Freight.FreightCount > 0;
    }
}
