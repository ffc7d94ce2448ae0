/*
 * Turns a shared ramp transform around the Y axis while a left or right button is held, and loops
 * a rotation sound for as long as the press lasts. Start waits 0.5 s, then attaches an AudioSource
 * to the ramp or reuses the one it has. RotationTransform must be non-null by then, because
 * AddAudioSourceToRamp dereferences it directly. Pointer down and up set the held flag and start
 * or stop the sound. Update applies the turn each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Controller_UI_RampRotator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public enum ButtonTypes
    {
        DIRECTION_LEFT,
        DIRECTION_RIGHT
    }

    public ButtonTypes ButtonType;
    /// <summary>
    /// Static, so every rotator button steers the same ramp and shares the AudioSource placed on
    /// it.
    /// </summary>
    public static Transform RotationTransform;

    public bool buttonClicked;
    public AudioClip RampRotationSound;
    public AudioSource AS;

    void Start()
    {
        Invoke("AddAudioSourceToRamp", 0.5f);
    }

    void AddAudioSourceToRamp()
    {
        if (RotationTransform.gameObject.GetComponent<AudioSource>())
        {
            AS = RotationTransform.gameObject.GetComponent<AudioSource>();
        }
        else
        {
            AS = RotationTransform.gameObject.AddComponent<AudioSource>();
        }

        AS.clip = RampRotationSound;
        AS.loop = true;
        AS.volume = 1;
        AS.minDistance = 4;
        AS.maxDistance = 100;
        AS.playOnAwake = false;
        // A spatialBlend of 0 makes the source fully 2D, so it plays at the same loudness wherever
        // the ramp is.
        AS.spatialBlend = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonClicked = true;
        AS.Play();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        buttonClicked = false;
        AS.Stop();
    }
	
    void Update()
    {
        if (buttonClicked)
        {
            if (ButtonType == ButtonTypes.DIRECTION_LEFT)
            {
                if (RotationTransform != null)
                {
                    // The turn is 25 degrees per second scaled by frame time. Left turns positive
                    // around Y and right turns negative.
                    RotationTransform.Rotate(0, 25 * Time.deltaTime, 0);
                }
            }
            else if (ButtonType == ButtonTypes.DIRECTION_RIGHT)
            {
                if (RotationTransform != null)
                {
                    RotationTransform.Rotate(0, -25 * Time.deltaTime, 0);
                }
            }
        }
    }
}
