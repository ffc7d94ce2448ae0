/*
 * Hides its own GameObject through CloseUpgradeWindow, a public method that can be bound to a UI
 * event.
 */
using UnityEngine;

public class Controller_UpgradeWindow : MonoBehaviour
{

    public void CloseUpgradeWindow()
    {
        this.gameObject.SetActive(false);
    }
	
}
