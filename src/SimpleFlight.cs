/*
 * Flies a rigidbody from direct input. Update raises or lowers speed with the mouse buttons, and
 * FixedUpdate turns the body with the axes and the Q/E keys, then sets its velocity along the new
 * forward direction.
 */
using UnityEngine;

public class SimpleFlight : MonoBehaviour {
	public float speed;
	public float maxSpeed =300;
	private Rigidbody rb;
	public float rudder = 1200;
	public float rotation=100;
	void Awake(){
		rb =  GetComponent<Rigidbody>();
	}
	void Update() {
		if(Input.GetMouseButton(0)&&speed<maxSpeed){
			speed+=50*Time.deltaTime;
		}
		if(Input.GetMouseButton(1)&&speed>0){
			speed-=50*Time.deltaTime;
		}

	}

	void FixedUpdate() {
	
		var rot = Quaternion.identity;
		var yaw= 0f;
		var pitch= 0f;
		var roll = 0f;
		// Reset on every step so the rudder turns only while Q or E is held.
		rudder = 0;
		yaw = Input.GetAxis("Horizontal")*( Time.fixedDeltaTime*rotation);
		pitch = Input.GetAxis("Vertical") *( Time.fixedDeltaTime*rotation)*-1;
		if(Input.GetKey(KeyCode.Q)){
			rudder = -1*(Time.fixedDeltaTime*rotation);
		}
		if(Input.GetKey(KeyCode.E)){
			rudder = 1*( Time.fixedDeltaTime*rotation);
		}

		rot.eulerAngles = new Vector3(-pitch,rudder, -yaw) ;
		GetComponent<Rigidbody>().rotation *=rot;
		var res = Vector3.forward;
		res = 	GetComponent<Rigidbody>().rotation*res;
		// At speed 100 and a 0.02 s step, the velocity magnitude is 20.
		GetComponent<Rigidbody>().velocity = res*(Time.fixedDeltaTime*speed*10);

	}






}
