/*
 * Sets the Rigidbody's centre of mass at start, from COM's local position when assigned, otherwise
 * from COM_V3.
 */
using System;
using UnityEngine;
#pragma warning disable 219
[System.Serializable]
public class CentreOfMass : MonoBehaviour{
	public Vector3 COM_V3;
	public Rigidbody rb;
	public Transform COM;
	public virtual void Start()
	{
		rb = GetComponent<Rigidbody>();
		if (COM != null)
		{
			rb.centerOfMass = COM.transform.localPosition;
		}
		else
		{
			rb.centerOfMass = COM_V3;
		}
	}
}
