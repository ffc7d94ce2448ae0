/*
 * Draws a line through this object's direct child transforms in hierarchy order, rebuilding the
 * point list and vertex count on each ShowLineRenderer call so added or removed children are
 * picked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class Controller_LineRenderer : MonoBehaviour
{
    public LineRenderer LR;
    public List<Transform> WayPoints = new List<Transform>();

    public void ShowLineRenderer()
    {
        LR = gameObject.GetComponent<LineRenderer>();
        WayPoints.Clear();

        foreach (Transform child in transform)
        {
            WayPoints.Add(child);
        }

        LR.SetVertexCount(WayPoints.Count);

        int k = 0;

        foreach (Transform t in WayPoints)
        {
            LR.SetPosition(k, t.position);
            k++;
        }
    }

    void Update()
    {
        
    }
}
