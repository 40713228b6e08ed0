/*
 * Drives a cockpit HUD every frame from the vehicle's transform and the shared aeroplane
 * controller. Awake resolves the vehicle's rigidbody and finds the gunsight target by name,
 * logging a message when either is absent. Update then rolls and shifts the horizon ladder, slides
 * the speed and altitude tapes, and writes the heading label. Each tape moves opposite to its
 * reading, so a rising value scrolls its marks downward.
 */
using UnityEngine;

using UnityStandardAssets.Vehicles.Aeroplane;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class HudController :MonoBehaviour
{
	public RectTransform panelHudHorizon;
	public RectTransform panelHudHorizonSteps;
	public RectTransform panelHudSpeedSteps;
	public RectTransform panelHudAltSteps;
	public RectTransform panelHudCompassSteps;
	public RectTransform gunSightHud;
	public GameObject vehicle;
	public GameObject targetGunSight;
	public Text labelCompass;
	public float speed;
	public float altitiude;
	public float direction;
	Rigidbody rb;
	float shotSpeed = 1000;
	int frames=0;
	public float amountPitchLadderMovesPerDegree=17;
	public  float fakeAltitideMultiplier=10;
	public  float fakeSpeedMultipler=10;
	void Awake ()
	{
		if (vehicle == null) {
			Debug.Log ("Script HudController is missing its aircraft. Please assign a gameobject with rigidbody to use as an aircraft");
		} else {
			if (vehicle.GetComponent<Rigidbody> () == null) {
				Debug.Log ("Script HudController is missing its aircraft. Please assign a gameobject with rigidbody to use as an aircraft");
			} else {
				rb = vehicle.GetComponent<Rigidbody> ();	
			}
		}
		if (GameObject.Find ("GunSightTarget") == null) {
			Debug.Log ("Aircraft is missing gunsight will not track please see read me");
		} else {
			targetGunSight = GameObject.Find ("GunSightTarget");	
		}

	}

	
	// Update is called once per frame
	void Update ()
	{
		HandleHorizon ();
		HandleSpeed ();
		HandleAltitiude ();
		HandleCompass ();
	}

	void HandleSpeed ()
	{
		// Places the tape with the speed from the previous call, because speed is refreshed only
		// on the next line.
		panelHudSpeedSteps.localPosition = new Vector3 (panelHudSpeedSteps.localPosition.x, speed * -1, panelHudSpeedSteps.localPosition.z);
		speed = AeroplaneController.Instance.ForwardSpeed*fakeSpeedMultipler;
	}
	void HandleAltitiude ()
	{
		// An altitude of 12 with multiplier 10 gives 120, which puts the altitude tape at y -120.
		altitiude = AeroplaneController.Instance.AdjustedHeightAboveLanding*fakeAltitideMultiplier;
		panelHudAltSteps.localPosition = new Vector3 (panelHudAltSteps.localPosition.x, altitiude * -1, panelHudAltSteps.localPosition.z);
	}
	void HandleCompass ()
	{
		direction = vehicle.transform.localEulerAngles.y;
		// Rounds the heading up, so 45.2 degrees shows as 46.
		labelCompass.text = Mathf.Ceil (direction).ToString ();
	}
	void HandleHorizon ()
	{
		// Eases the horizon toward the opposite of the vehicle's roll, closing deltaTime*10 of the
		// gap each frame.
		panelHudHorizon.localRotation = Quaternion.Lerp (panelHudHorizon.localRotation, Quaternion.Euler (0, 0, vehicle.transform.rotation.eulerAngles.z * -1), Time.deltaTime * 10);

		float pitch = vehicle.transform.localEulerAngles.x;
		float imagePos = 0;
		// Euler pitch lies between 0 and 360, so 10 degrees maps to 10*17 = 170, while 350 takes
		// the second branch and gives (360-350)*-17 = -170.
		if (pitch < 90) {
			imagePos = Mathf.Abs (0 - vehicle.transform.localEulerAngles.x);

			imagePos *= amountPitchLadderMovesPerDegree;

		} else if (pitch >= 0) {
			imagePos = 360 - vehicle.transform.localEulerAngles.x;

			imagePos *= amountPitchLadderMovesPerDegree * -1;
		}
		panelHudHorizonSteps.localPosition = new Vector3 (panelHudHorizonSteps.localPosition.x, imagePos, panelHudHorizonSteps.localPosition.z);
	}

}
