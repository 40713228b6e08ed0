/*
 * Spins this object about its forward axis at a rate set by a scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinBlades : MonoBehaviour
{
	public Scrollbar SpeedScrollbar;
	public float Speed = 1;
	public float MinSpin = 0.5f;

	// Update is called once per frame
	void Update()
	{
		// With Speed 1, a scrollbar value of 0 gives 0.5 turns per second from MinSpin, and 1
		// gives 1.5.
		transform.RotateAround(transform.position, transform.forward, Time.deltaTime * -360 * Speed* (SpeedScrollbar.value + MinSpin));
	}
}
