using UnityStandardAssets.Cameras;
using UnityEngine;

public class AutoCamReset : MonoBehaviour
{
	public AutoCam Cam;

	/// <summary>
	/// The move speed.
	/// </summary>
	public float MoveSpeed = 8f;

	/// <summary>
	/// The turn speed.
	/// </summary>
	public float TurnSpeed = 8f;
	
	/// <summary>
	/// The roll speed.
	/// </summary>
	public float RollSpeed = 8f;

	/// <summary>
	/// The reset time.
	/// </summary>
	public float ResetTime = 3f;

	private void Start()
	{
		// The AutoCam keeps its own speeds for ResetTime seconds, then takes the values set here.
		Invoke("ResetCam", ResetTime);
	}

	private void ResetCam()
	{
		Cam.MoveSpeed = MoveSpeed;
		Cam.TurnSpeed = TurnSpeed;
		Cam.RollSpeed = RollSpeed;
	}
}
