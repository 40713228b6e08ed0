/*
 * Hides ObjectSwitch while a collider tagged TriggerTag is inside this trigger and shows it again
 * on exit.
 */
using UnityEngine;

public class GameObjectTrigger : MonoBehaviour {
public GameObject ObjectSwitch;
	public string TriggerTag = "Player";

	void OnTriggerEnter (Collider other) {
		Debug.Log("GameObjectTrigger OnTriggerEnter " + other.tag);
		if(other.tag == TriggerTag){
			ObjectSwitch.SetActive(false);
		}
	}

	/// <summary>
	/// Hiding again on each physics step keeps it hidden even if it is reactivated meanwhile.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if(other.tag == TriggerTag){
			ObjectSwitch.SetActive(false);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == TriggerTag){
			ObjectSwitch.SetActive(true);
		}
	}

}
