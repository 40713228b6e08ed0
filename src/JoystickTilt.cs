/*
 * Rotates this object about its local z axis to mirror the plane's roll.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class JoystickTilt : MonoBehaviour
{
	public AeroplaneController PlaneController;
	public float MaxAngle = 50;
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 angles = this.gameObject.transform.localEulerAngles;
		// This reduces to -RollAngle*MaxAngle. With MaxAngle 50, a RollAngle of 1 gives -180/3.6 =
		// -50 degrees.
		angles.z = PlaneController.RollAngle * -180/ (180/MaxAngle);
		this.gameObject.transform.localEulerAngles = angles;
	}
}
