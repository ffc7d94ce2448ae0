using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many products are on the truck; the truck counts them into FreightCount.
/// </summary>
public class Controller_UI_Freight : MonoBehaviour
{
    public static int FreightCount;
    public Text FreightCountText;

    void Update()
    {
        FreightCountText.text = FreightCount.ToString();
    }
}
