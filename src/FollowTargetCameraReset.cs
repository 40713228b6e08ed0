/*
 * Once, ResetTime seconds after Start, copies this component's position and rotation follow forces
 * onto the assigned FollowTargetCamera.
 */
using UnityEngine;

public class FollowTargetCameraReset : MonoBehaviour
{
	public FollowTargetCamera	Camera;
	public float				ResetTime = 4f;
	public float				PositionFolowForce = 5f;
	public float				RotationFolowForce = 5f;

    private void Start()
    {
    	Invoke("ResetCamera", ResetTime);
    }

    private void ResetCamera()
    {
        Camera.PositionFolowForce = PositionFolowForce;
        Camera.RotationFolowForce = RotationFolowForce;
    }
}
