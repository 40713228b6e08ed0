/*
 * Builds a vertical ladder of labelled HUD marks on Start by stacking copies of one image upward
 * under this object, with each label showing a value that rises by a fixed step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateHudElement : MonoBehaviour
{
	public RectTransform image;
	protected float textData;
	public float imageStartXpos = -121;
	public float imageStartYpos = 100;
	public float stepsToIncrement = 5;
	public int numberOfLadderImages=80;

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < numberOfLadderImages; i++) {
			RectTransform tempImage;
			tempImage = Instantiate (image);
			tempImage.transform.SetParent (gameObject.transform);
			tempImage.localPosition = new Vector3 (imageStartXpos, imageStartYpos, 0f);
			if (tempImage.GetComponentInChildren<Text> ()) {
				tempImage.GetComponentInChildren<Text> ().text = textData.ToString ();
			}
			textData += stepsToIncrement;
			// Each copy climbs by half its own height, so with height 40 the marks sit at y 100,
			// 120 and 140 and read 0, 5 and 10 with step 5.
			imageStartYpos += tempImage.rect.height / 2;

		}
	}

}
