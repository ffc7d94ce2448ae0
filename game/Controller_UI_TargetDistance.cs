/*
 * Each frame, writes the straight-line distance from the player truck to a target, in metres with
 * two decimals, into both a value text and its stroke text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller_UI_TargetDistance : MonoBehaviour
{

    public Text DistanceTextValue;
    public Text DistanceTextStrokeValue;

    public Transform TargetTransform;
    public GameObject PlayerTruck;
    private float TargetDistance;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While either object is unassigned, nothing is written and the last text stays on screen.
        if (PlayerTruck != null && TargetTransform != null)
        {
            TargetDistance = Vector3.Distance(TargetTransform.position, PlayerTruck.transform.position);

            DistanceTextValue.text = TargetDistance.ToString("F2") + " m";
            DistanceTextStrokeValue.text =  TargetDistance.ToString("F2") + " m";
        }
    }
}
