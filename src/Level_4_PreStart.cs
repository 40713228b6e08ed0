/*
 * Caps the plane's engine power at Start and deactivates DesertColliders before the level begins.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class Level_4_PreStart : LevelPreStartActions
{
	public AeroplaneController AeroplaneController;
	public float MaxEnginePower;

	// Use this for initialization
	void Start ()
	{
		AeroplaneController.MaxEnginePower = MaxEnginePower;
	}

	public override void HandlePreLevel ()
	{
		// GameObject.Find sees only active objects, so DesertColliders must be active here.
		GameObject.Find ("DesertColliders").SetActive (false);
	}
}
