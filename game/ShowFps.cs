/*
 * Shows average frame time and frame rate, refreshed about once per real-time second, in a hidden
 * GUIText created on first refresh and destroyed on disable.
 */
using System;
using UnityEngine;
#pragma warning disable 219
[System.Serializable][ExecuteInEditMode()]
public class ShowFps : MonoBehaviour{
	private GUIText gui;
	private float updateInterval;
	private double lastInterval;
	private int frames;
	public ShowFps()
	{
		updateInterval = 1f;
	}
	public virtual void  Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	public virtual void  OnDisable()
	{
		if (gui)
		{
			UnityEngine.Object.DestroyImmediate(gui.gameObject);
		}
	}
	public virtual void  Update()
	{
		frames = (frames + 1);
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow <= lastInterval + updateInterval)
		{
			return ;
		}
		if (!gui)
		{
			GameObject go = new GameObject("FPS Display", new System.Type[]{typeof(GUIText)});
			// HideAndDontSave keeps the object out of the hierarchy and scene, so OnDisable must
			// destroy it explicitly.
			go.hideFlags = HideFlags.HideAndDontSave;
			go.transform.position = new Vector3(0f, 0f, 0f);
			gui = go.GetComponent<GUIText>();
			gui.pixelOffset = new Vector2(5f, 55f);
		}
		// Example: 120 frames over 2.0 s give 60 FPS, shown as "16.7ms 60.00FPS".
		float fps = (float) (frames / (timeNow - lastInterval));
		float ms = 1000f / Mathf.Max(fps, 0.00001f);
		gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS";
		frames = 0;
		lastInterval = timeNow;
	}
}
