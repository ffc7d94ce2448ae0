/*
 * In the Game scene, spawns the active quest's product prefab at this object's position, one every
 * quarter second, until the delivery count is reached, then flags the quest's loading as finished.
 */
using UnityEngine;

public class Controller_ProductSpawner : MonoBehaviour
{
    private Manager_Quest QM;
    private QuestData SelectedQuest;
    private int SelectedQuestID;
    private int SpawnedProductCount;

	// Use this for initialization
	void Start ()
    {
        if(Application.loadedLevelName == "Game")
        { 
            QM = GameObject.FindGameObjectWithTag("QuestManager").GetComponent<Manager_Quest>();
            SelectedQuestID = PlayerPrefs.GetInt("StartedQuest", 1);

            if(SelectedQuestID > 0)
            {
                // Saved quest IDs start at 1 while quest data is zero-based; ID 0 spawns nothing.
                SelectedQuest = QM.GetQuestData(SelectedQuestID - 1);

                Invoke("FillProducts", 0.25f);
            }
        }
	}

    void FillProducts()
    {
        // If the quest is not running when a tick fires, the chain stops without rescheduling.
        if(SelectedQuest.QuestStarted == true && SelectedQuest.QuestEnded == false)
        { 
            if (SpawnedProductCount < SelectedQuest.DeliveryCount)
            {
                Instantiate(SelectedQuest.ProductPrefab, gameObject.transform.position, gameObject.transform.rotation);
                SpawnedProductCount++;

                Invoke("FillProducts", 0.25f);
            }
            else
            {
                SelectedQuest.productLoadingFinished = true;
            }
        }
    }
}
