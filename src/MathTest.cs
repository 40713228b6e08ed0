/*
 * Logs the cosine of 20 radians, and ten times that value, at startup.
 */
using UnityEngine;

public class MathTest : MonoBehaviour
{

	// Use this for initialization
	void Start() {
        Vector2 v1 = new Vector2(1, 1);
        Vector2 v2 = new Vector2(3, 0);

        Debug.Log(Mathf.Cos(20.0f));
        Debug.Log(Mathf.Cos(20.0f) * 10);
    }
}
