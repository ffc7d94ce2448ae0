/*
 * Static driving input that the button methods nudge by speed × frame time, clamped to −1…1. The
 * left and right methods move VerticalInput, and the throttle methods move HorizontalInput; at
 * speed 0.5 and 60 fps, each call changes the value by about 0.008.
 */
using UnityEngine;

public class Controller_UI_INPUT : MonoBehaviour {
	public static bool AWD_Active;
	public static float VerticalInputSpeed = 0.5f;
	public static float HorizontalInputSpeed = 0.5f;
	public static float VerticalInput;
	public static float HorizontalInput;
	
	public void DriveToLeft() {
		VerticalInput = Mathf.Clamp (VerticalInput - VerticalInputSpeed * Time.deltaTime, -1.0f, 1.0f);
	}
	
	public void DriveToRight() {
		VerticalInput = Mathf.Clamp (VerticalInput + VerticalInputSpeed * Time.deltaTime, -1.0f, 1.0f);
	}
	
	public void SpeedUP() {
		HorizontalInput = Mathf.Clamp (HorizontalInput + HorizontalInputSpeed * Time.deltaTime, -1.0f, 1.0f);
	}
	
	public void Brake() {
		// The clamp floor here is 0, so braking lowers HorizontalInput only to zero, never into
		// the negative range that SpeedUP's clamp allows.
		HorizontalInput = Mathf.Clamp (HorizontalInput - HorizontalInputSpeed * Time.deltaTime, 0.0f, 1.0f);
	}
	
	public static void ChangeAWDStatus() {
		if (AWD_Active)
			AWD_Active = false;
		else
			AWD_Active = true;
	}
}
