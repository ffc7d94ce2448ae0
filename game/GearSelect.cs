/*
 * Publishes the selected gear in a static field that any script can read. A slider value of
 * exactly 1 means forward, and any other value means backward. The gear is set in Start and again
 * by SliderValueChange, which relies on Start having cached the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearSelect : MonoBehaviour
{
	public enum GearTypes
    {
        FORWARD,
        BACKWARD
    }

    public static GearTypes GearType;
    private Slider GearSlider;
	
    // Use this for initialization
    void Start()
    {
        GearSlider = this.GetComponent<Slider>();
        if (GearSlider.value == 1)
        {
            GearType = GearTypes.FORWARD;
        }
        else
        {
            GearType = GearTypes.BACKWARD;
        }
    }

    public void SliderValueChange()
    {
        if (GearSlider.value == 1)
        {
            GearType = GearTypes.FORWARD;
        }
        else
        {
            GearType = GearTypes.BACKWARD;
        }
    }

}
