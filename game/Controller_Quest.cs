using UnityEngine;

/// <summary>
/// Both Unity callbacks here are empty, so this component does nothing at runtime.
/// </summary>
public class Controller_Quest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
