/*
 * Each frame, slides this object over a tagged target in x and z and turns it toward the target,
 * keeping its own height. When the target is missing it is looked up by tag, with
 * FreeModStartPosition as a fallback.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerFollowMap : MonoBehaviour {

	public GameObject cameraTarget;
	public Vector3 velocity;

	public string TargetTagName = "Player";

	public float smoothTimeX = 1f;
	public float smoothTimeY = 1f;
	public float smoothTimeZ = 1f;

	private void Start () {

	}

	private void Update () {

		if ( cameraTarget != null )
		{
			if ( !cameraTarget.CompareTag(TargetTagName) && GameObject.FindGameObjectWithTag(TargetTagName) )
			{
				cameraTarget = GameObject.FindGameObjectWithTag(TargetTagName);
			}
				
			// Y is left as it is, so only the ground-plane position follows the target.
			transform.position = new Vector3(
				Mathf.SmoothDamp(transform.position.x, cameraTarget.transform.position.x, ref velocity.x, smoothTimeX),
				transform.position.y,
				Mathf.SmoothDamp(transform.position.z, cameraTarget.transform.position.z, ref velocity.z, smoothTimeZ)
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
	}
}
