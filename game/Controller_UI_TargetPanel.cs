/*
 * Holds an inspector-set array of GameObjects. Start and Update do nothing.
 */
using UnityEngine;

public class Controller_UI_TargetPanel : MonoBehaviour
{

    public GameObject[] ProducLists;

    void Start()
    {

    }

    void Update()
    {

    }
}
