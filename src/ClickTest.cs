/*
 * Writes a fixed message to the Unity console whenever Test is called.
 */
using UnityEngine;

public class ClickTest : MonoBehaviour {


    public void Test()
    {
        Debug.Log("Test");
    }
}
