/*
 * Configures the farm scene from the saved StartedQuest value. A value of 0 hides the garage, the
 * target controller and every road barrier. Any other value, including a missing key (which reads
 * as 1), hides the coin container instead.
 */
using UnityEngine;

public class FarmController : MonoBehaviour
{

    public GameObject TargetController;
    public GameObject FarmGarage;
    public GameObject[] RoadBarriers;
    public GameObject CoinContainer;

    void Start()
    {
        int StartedQuest = PlayerPrefs.GetInt("StartedQuest", 1);
        if (StartedQuest == 0)
        {

            if (FarmGarage)
            {
                FarmGarage.SetActive(false);
            }
            if (TargetController)
            {
                TargetController.SetActive(false);
            }
            foreach (GameObject RoadBarrier in RoadBarriers)
            {
                RoadBarrier.SetActive(false);
            }


        }
        else
        {
            CoinContainer.SetActive(false);
        }


    }

    void Update()
    {

    }
}
