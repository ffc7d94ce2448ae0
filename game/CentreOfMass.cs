using System;
using UnityEngine;
#pragma warning disable 219
[System.Serializable]
public class CentreOfMass : UnityEngine.MonoBehaviour{
	public UnityEngine.Vector3 COM_V3;
	public UnityEngine.Rigidbody rb;
	public UnityEngine.Transform COM;
	public virtual void Start()
	{
		rb = GetComponent<UnityEngine.Rigidbody>();
		// A COM transform takes precedence over COM_V3; centerOfMass is in the body's local space.
		if (COM != null)
		{
			rb.centerOfMass = COM.transform.localPosition;
		}
		else
		{
			rb.centerOfMass = COM_V3;
		}
	}
	public virtual void Main(){}
}
