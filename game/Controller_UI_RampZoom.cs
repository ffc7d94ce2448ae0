/*
 * Moves the main camera toward or away from the scene while a zoom button is held. Z and Y change
 * together and X stays fixed. The pointer handlers set the held flag, and Update applies the move
 * each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Controller_UI_RampZoom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public enum ButtonTypes
    {
        ZOOM_OUT,
        ZOOM_IN
    }

    public ButtonTypes ButtonType;

    public bool buttonClicked;

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonClicked = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        buttonClicked = false;
    }

    void Update()
    {
        if (buttonClicked)
        {
            if (ButtonType == ButtonTypes.ZOOM_OUT)
            {
                // Zooming out moves 2 units/s back along Z and 1 unit/s up. Z stays within -10..-4
                // and Y within 1..6, so from z = -9.99 a step of 0.04 stops at -10.
                float NewZ = Mathf.Clamp(Camera.main.transform.position.z - 2 * Time.deltaTime, -10, -4);
                float NewY = Mathf.Clamp(Camera.main.transform.position.y + 1 * Time.deltaTime, 1, 6);

                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, NewY, NewZ);
            }
            else if (ButtonType == ButtonTypes.ZOOM_IN)
            {
                // Zooming in is the exact reverse and uses the same clamps, so holding either
                // button only slides the camera between the two limits.
                float NewZ = Mathf.Clamp(Camera.main.transform.position.z + 2 * Time.deltaTime, -10, -4);
                float NewY = Mathf.Clamp(Camera.main.transform.position.y - 1 * Time.deltaTime, 1, 6);

                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, NewY, NewZ); 
            }
        }
    }
}
