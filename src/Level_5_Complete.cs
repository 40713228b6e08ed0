/*
 * On completion, frees the lifted container. It destroys every HingeJoint on LiftComtainer, zeroes
 * its drag, destroys the ropes and retargets the camera to the tank.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Level_5_Complete : LevelCompleteActions {
	public GameObject LiftComtainer;
	public GameObject Ropes;
	public GameObject StaticTank;
	public FollowTargetCamera FollowCamera;

	// Use this for initialization
	void Start () {
	
	}
	
	public override void HandleCompleteActions () {
		// The joints are looked up by name, but the drag changes below use the field, so both must
		// be the same object.
		foreach (HingeJoint joint in GameObject.Find ("LiftComtainer").GetComponents<HingeJoint>()) {
			Destroy (joint);
		}

		FollowCamera.Target = StaticTank.transform;

		LiftComtainer.GetComponent<Rigidbody> ().drag = 0;
		LiftComtainer.GetComponent<Rigidbody> ().angularDrag = 0;
		Destroy (Ropes);
	}
}
