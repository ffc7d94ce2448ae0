/*
 * Draws a Connect button that sends ConnectToPlaySertivce to this object's components, and logs
 * when PlayerConnectd or PlayerDisconected is called.
 */
using System;
using UnityEngine;
#pragma warning disable 219
[System.Serializable]
public class JSUseExample : MonoBehaviour{
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 70f, 200f, 70f), "Connect"))
		{
			// By default SendMessage logs an error if no component here has that method.
			gameObject.SendMessage("ConnectToPlaySertivce");
		}
	}
	public virtual void PlayerConnectd()
	{
		Debug.Log("Player Connected Event received");
	}
	public virtual void PlayerDisconected()
	{
		Debug.Log("Player Disconected Event received");
	}
}
