/*
 * Spins the object on each physics step, scaled by the fixed timestep.
 */
using UnityEngine;

public class RotateGameObject : MonoBehaviour {

	public float rot_speed_x;
	public float rot_speed_y;
	public float rot_speed_z;

	public bool local;

	void Start () {
		
	}

	void FixedUpdate () {
		// Local mode uses only rot_speed_x, about the up axis; world mode uses all three.
		if(local){
			transform.RotateAroundLocal(Vector3.up, Time.fixedDeltaTime * rot_speed_x);
		}
		else{
			transform.Rotate(Time.fixedDeltaTime * new Vector3(rot_speed_x, rot_speed_y,rot_speed_z),Space.World);
		}
	}
}
