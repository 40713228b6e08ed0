/*
 * Runs a level's completion sequence. It hides the parking-complete images, triggers the plane's
 * cargo-door closing animation, switches from the camera manager's cameras to CompleteCamera and
 * plays the closing sound. After 1.5 seconds, it stops that sound and starts the propeller
 * animation and sound.
 */
using UnityEngine;

public class Level3_1_Complete : LevelCompleteActions {
	public GameObject Plane;
	public RCCCamManager cameraManager;
	public GameObject CompleteCamera;
	public AudioSource CloseSoundSource; 
	public AudioSource PropSound;


	// Use this for initialization
	void Start () {
	
	}
	
	public override void HandleCompleteActions () {
		Debug.Log ("Level3_1_Complete ShowCompleteLevel");
		Game.Instance.ParkingCompleteImage.enabled = false;
		Game.Instance.ParkingCompleteAlphaImage.enabled = false;

		CloseDoors ();

		// The two delays are equal, so the door sound ends as the props start. Invoke finds
		// methods by name, so renaming them breaks these calls.
		Invoke ("StopCloseSoundSource", 1.5f);
		Invoke ("StartProps", 1.5f);
	}

	private void CloseDoors()
	{
		Plane.GetComponent<Animator> ().SetTrigger ("close_cargo_trigger");
		cameraManager.HideAll ();
		CompleteCamera.SetActive (true);
		CloseSoundSource.Play ();
	}

	private void StopCloseSoundSource()
	{
		CloseSoundSource.Stop ();
	}

	private void StartProps()
	{
		Plane.GetComponent<Animator> ().SetTrigger ("props_trigger");
		PropSound.Play ();
	}
}
