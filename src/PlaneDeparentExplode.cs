/*
 * On the first entry into a trigger tagged PlaneColliderTag, breaks the plane apart. Each listed
 * part gets a Rigidbody of mass 20, is unparented and receives a random impulse force and torque.
 * AutoCam then follows the first part, and the game pauses GameStopDelay seconds later.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class PlaneDeparentExplode : MonoBehaviour {
	public Transform[] ExplodedPlaneParts;
	public string PlaneColliderTag = "Ground";
	bool exploded;
	public float GameStopDelay = 4f;


	void OnTriggerEnter (Collider other)
	{
		Debug.Log ("OnCollisionEnter " + other.transform.tag);
		if (other.transform.tag == PlaneColliderTag && !exploded) {
			exploded = true;
			print ("Explode");
			Invoke ("StopCamera", GameStopDelay);
			// ExplodedPlaneParts needs at least one entry, or this index throws.
			FindObjectOfType<AutoCam> ().SetTarget (ExplodedPlaneParts [0]);

			foreach (Transform transfom in ExplodedPlaneParts) {
				Rigidbody rb = transfom.gameObject.AddComponent<Rigidbody> ();
				rb.mass = 20;
				transfom.parent = null;
				// Random.Range with int arguments excludes its maximum, so each axis gets 200 plus
				// a value from -200 to 199, giving 0 to 399.
				rb.AddForce (200 + Random.Range (-200, 200), 200 + Random.Range (-200, 200), 200 + Random.Range (-200, 200), ForceMode.Impulse);
				rb.AddRelativeTorque (200 + Random.Range (-200, 200), 200 + Random.Range (-200, 200), 200 + Random.Range (-200, 200), ForceMode.Impulse);
			}

			GetComponent<AudioSource> ().enabled = false;
		}
	}

	void StopCamera ()
	{
		PlaneGame.Instance.StopGame ();
	}
}
