/*
 * Each frame, eases the camera toward a point behind and offset from a tagged target and turns it
 * to face that target. If there is no target, it looks one up by tag, or falls back to an object
 * tagged FreeModStartPosition. Horizontal and vertical input shift the x and y offsets within
 * their min and max limits.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraSmoothFollow : MonoBehaviour {

	public GameObject cameraTarget;
	public Vector3 cameraTargetForwardPosition;
	/// <summary>
	/// Holds the SmoothDamp speed for each axis, which carries over from frame to frame.
	/// </summary>
	public Vector3 velocity;

	public string TargetTagName = "Player";

	public float smoothTimeX = 0.35f;
	public float smoothTimeY = 0.20f;
	public float smoothTimeZ = 0.20f;

	public Vector3 CameraOfset = new Vector3(0, -8, 15);
	public Vector3 CameraOfsetMin = new Vector3(-25, -20, 15);
	public Vector3 CameraOfsetMax = new Vector3(25, -8, 30);

	public float SensibilityH = 1f;
	public float SensibilityV = 5f;

	private void Start () {

	}

	private void Update () {

		if ( cameraTarget != null )
	    {
		    if ( !cameraTarget.CompareTag(TargetTagName) && GameObject.FindGameObjectWithTag(TargetTagName) )
		    {
			    cameraTarget = GameObject.FindGameObjectWithTag(TargetTagName);
		    }

		    // The goal point is CameraOfset.z units behind the target along its forward axis. The
		    // y goal subtracts CameraOfset.y, so the default of -8 puts the camera 8 units above
		    // the target.
		    cameraTargetForwardPosition = cameraTarget.transform.position + (-cameraTarget.transform.forward * CameraOfset.z);

		    transform.position = new Vector3(
		        Mathf.SmoothDamp(transform.position.x, cameraTargetForwardPosition.x - CameraOfset.x, ref velocity.x, smoothTimeX),
		        Mathf.SmoothDamp(transform.position.y, cameraTargetForwardPosition.y - CameraOfset.y, ref velocity.y, smoothTimeY),
		        Mathf.SmoothDamp(transform.position.z, cameraTargetForwardPosition.z, ref velocity.z, smoothTimeZ)
		    );

			transform.LookAt ( cameraTarget.transform );
	    }
		else if ( GameObject.FindGameObjectWithTag(TargetTagName) )
		{
			cameraTarget = GameObject.FindGameObjectWithTag(TargetTagName);
		}
		else
		{
			cameraTarget = GameObject.FindGameObjectWithTag("FreeModStartPosition");
		}

		var inputH = CrossPlatformInputManager.GetAxis ( "Horizontal" ) / SensibilityH;
		var inputV = CrossPlatformInputManager.GetAxis ( "Vertical" ) / SensibilityV;

		// Horizontal input is divided by ten more than vertical input. At a sensibility of 1, full
		// input moves x by 0.1 per frame.
		if ( inputH != 0 ) CameraOfset.x = Mathf.Clamp ( ( CameraOfset.x - inputH / 10 ), CameraOfsetMin.x, CameraOfsetMax.x );
		if ( inputV != 0 ) CameraOfset.y = Mathf.Clamp ( ( CameraOfset.y - inputV ), CameraOfsetMin.y, CameraOfsetMax.y );
	}
}
