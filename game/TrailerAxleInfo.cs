/*
 * Serializable pair of left and right WheelInfo entries for one trailer axle, editable in the
 * inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TrailerAxleInfo
{
    public WheelInfo leftWheel;
    public WheelInfo rightWheel;
}
