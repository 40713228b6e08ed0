/*
 * Compares the plane's height with a straight approach slope toward the world origin. Awake stores
 * the singleton and finds the AeroplaneController. Start and each Update recompute the desired
 * height and the offset. Start also gives the controller the current level waypoint as its landing
 * target. StopGame pauses by zeroing timeScale.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public class PlaneGame : MonoBehaviour
{
	public static PlaneGame Instance;
	public GameObject LandingPoint;
	public AeroplaneController PlaneController { get; private set; }

	public float DesiredAngleOfApproach = 20;

	public float HeightOffset;
	public float DesiredHeightOfApproach;
	float initialDistance;

	void Awake ()
	{
		Instance = this;
		PlaneController = FindObjectOfType<AeroplaneController> ();
		Debug.Log ("PlaneController : " + PlaneController.name);
	}

	// Use this for initialization
	void Start ()
	{
		CalcOffsets ();
		initialDistance = Vector3.Distance (Vector3.zero, PlaneController.transform.position);
		PlaneController.Landing = Game.Instance.CurrentLevel.CurrentWaypoint.gameObject;
	}

	// Update is called once per frame
	void Update ()
	{
		CalcOffsets ();
	}

	public void StopGame ()
	{
		Time.timeScale = 0;
	}

	void CalcOffsets ()
	{
		float angle = DesiredAngleOfApproach * Mathf.Deg2Rad;
		// The distance is to the world origin, not to LandingPoint, and includes the height.
		float distance = Vector3.Distance (Vector3.zero, PlaneController.transform.position);
		float sin = Mathf.Sin (angle);
		// At 20 degrees, sin is about 0.342, so at 1000 units out the desired height is about 342.
		// A plane at y 300 then has a HeightOffset of 42.
		DesiredHeightOfApproach = sin * distance;
		HeightOffset = DesiredHeightOfApproach - PlaneController.transform.position.y;
	}
}
