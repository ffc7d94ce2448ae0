/*
 * On start, moves this element to fixed anchors near the top of the screen when the saved
 * "StartedQuest" value is 0 or less; a missing key counts as 1.
 */
using UnityEngine;

public class Controller_UI_Fuel_Chaos : MonoBehaviour {
	private RectTransform RT;
	private Vector2 RTAnchorMin = new Vector2(0.44f, 0.9f);
	private Vector2 RTAnchorMax = new Vector2(0.69f, 0.99f);
	
	void Start () {
		RT = GetComponent<RectTransform> ();
		int StartedQ = PlayerPrefs.GetInt ("StartedQuest", 1);
		if (StartedQ <= 0) {
			RT.anchorMin = RTAnchorMin;
			RT.anchorMax = RTAnchorMax;
		}
	}
	
	
	void Update () {
	
	}
}
