/*
 * Fires the Animator trigger open_trigger when a collider tagged Player enters this object's
 * trigger.
 */
using UnityEngine;

public class OpenBoomGate : MonoBehaviour
{
	private void Start() {}

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log("OnTriggerEnter : " + other.name);

		if (other.tag == "Player") {
			GetComponent<Animator>().SetTrigger("open_trigger");
		}
	}
}
