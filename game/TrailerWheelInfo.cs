/*
 * Serializable per-wheel settings that link a WheelCollider to its visual transform, plus a brake
 * torque that is hidden in the inspector but public to scripts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TrailerWheelInfo
{
    [Tooltip("Wheel collider corresponding to the wheel. One of the parents has to have Rigidbody for it to work!")]
    public WheelCollider collider;

    [Tooltip("Visual wheel transform corresponding to the wheel")]
    public Transform visual;

    [HideInInspector]
    public float brakeTorque;
}
