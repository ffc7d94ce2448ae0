/*
 * Shows the fuel fill panel while a Player-tagged collider is inside this trigger, and hides it on
 * exit.
 */
using UnityEngine;


public class GasFillTrigger : MonoBehaviour
{
    public GameObject FuelFillPanel;

    /// <summary>
    /// Empty, so the panel keeps its scene-set visibility until the first enter or exit.
    /// </summary>
    void Start()
    {
  
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            FuelFillPanel.SetActive(true);
           
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            FuelFillPanel.SetActive(false);

        }
    }

}
