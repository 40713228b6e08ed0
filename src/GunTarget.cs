/*
 * Makes this object trail a target: it snaps to the target on Start, then each physics step moves
 * a fixed share of the remaining gap.
 */
using UnityEngine;

public class GunTarget : MonoBehaviour
{
	public Transform target;
	Transform thisTransform;
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
		thisTransform.position = target.position;
	}

	void FixedUpdate ()
	{
		thisTransform.position = Vector3.Lerp (thisTransform.position, target.position, Time.deltaTime * 10);
	}
}
