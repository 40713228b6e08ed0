/*
 * Each frame, writes the plane's forward speed and adjusted height above landing as whole numbers
 * into two text labels. The last instance to awaken is published through the static Instance
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Aeroplane;

public class GameUI : MonoBehaviour
{
	public static GameUI Instance;
	public Text SpeedIndiciatorText;
	public Text HeightIndiciatorText;

	public float HeightOffCourseThreshold = 10f;

	public float ShowHeightInfoDistance = 1000f;
	public float FacingTargetMinAngle = 10f;

	public Scrollbar ThrottleScrollbar;
	public Text HeightUpText;
	public Text HeightDownText;
	public Image HeightUpImage;
	public Image HeightDownImage;

	void Awake()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The int cast truncates toward zero, so a speed of 57.9 shows as 57 and -0.4 shows as 0.
		SpeedIndiciatorText.text = string.Format ("{0}", (int)AeroplaneController.Instance.ForwardSpeed);

		HeightIndiciatorText.text = string.Format ("{0}", (int)AeroplaneController.Instance.AdjustedHeightAboveLanding);
	}
}
