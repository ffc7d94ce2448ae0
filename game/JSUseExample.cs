using System;
using UnityEngine;
#pragma warning disable 219
[System.Serializable]
public class JSUseExample : UnityEngine.MonoBehaviour{
	public virtual void OnGUI()
	{
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f, 70f, 200f, 70f), "Connect"))
		{
			// Calls this method name on every component of this object; Unity logs an error if
			// none has it.
			gameObject.SendMessage("ConnectToPlaySertivce");
		}
	}
	public virtual void PlayerConnectd()
	{
		UnityEngine.Debug.Log("Player Connected Event received");
	}
	public virtual void PlayerDisconected()
	{
		UnityEngine.Debug.Log("Player Disconected Event received");
	}
	public virtual void Main(){}
}
