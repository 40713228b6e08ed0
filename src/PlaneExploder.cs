/*
 * On the first entry into a trigger tagged PlaneColliderTag, swaps the intact plane for a prebuilt
 * exploded model. It removes renderers from PiecesToHide, activates ExplodedPlaneRoot, detaches
 * the particles, retargets AutoCam and silences this object's audio. It reports a failed level
 * after GameStopDelay seconds. OnExplode is separate: it freezes time and saves the meshes of
 * fragment_0 through fragment_5.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class PlaneExploder : MonoBehaviour {
	public GameObject[] PiecesToHide;
	public GameObject ExplodedPlaneRoot;
	public GameObject ExplosionParticles;
	public string PlaneColliderTag = "Ground";
	bool exploded;
	Renderer[] piecesToHide;
	public float GameStopDelay = 4f;

	void Start ()
	{

	}

	public void OnExplode()
	{
		Time.timeScale = 0;
		// Only fragment_0 is checked, but the loop needs all six fragments, fragment_0 to
		// fragment_5, to exist.
		if (GameObject.Find ("fragment_0") != null) {
			for (int i = 0; i < 6; i++) {
				GameObject.Find ("fragment_" + i).AddComponent<SaveMesh> ();
				GameObject.Find ("fragment_" + i).GetComponent<SaveMesh> ().SaveAsset ();
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		Debug.Log ("OnCollisionEnter " + other.transform.tag);
		if (other.transform.tag == PlaneColliderTag && !exploded) {
			exploded = true;
			print ("Explode");

			if (PiecesToHide != null) {
				foreach (GameObject piece in PiecesToHide) {
					Destroy (piece.GetComponent<Renderer> ());
				}
			}

			if (piecesToHide != null) {
				foreach (Renderer rend in piecesToHide) {
					rend.enabled = false;
				}
			}
				
			ExplodedPlaneRoot.SetActive (true);
			// Unparenting leaves the particles in place instead of moving with the plane.
			ExplosionParticles.transform.parent = null;
			// Invoke runs on scaled time, so while timeScale is zero this call waits.
			Invoke ("StopCamera", GameStopDelay);
			FindObjectOfType<AutoCam> ().SetTarget (ExplodedPlaneRoot.transform.GetChild (0));

			GetComponent<AudioSource> ().enabled = false;
		}
	}

	void StopCamera ()
	{
		Game.Instance.LevelFailed ();
	}
}
