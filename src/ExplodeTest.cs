/*
 * Two seconds after starting, logs a message and triggers the attached ExploderObject's explosion.
 */
using UnityEngine;
using Exploder;

public class ExplodeTest : MonoBehaviour
{

	void Start()
	{
		Invoke("HandleExplode", 2.0f);
	}


	void HandleExplode()
	{
		Debug.Log("Explode");
		GetComponent<ExploderObject>().Explode();
	}
}
