/*
 * Lays out a horizontal compass strip on Start, reusing the base class's ladder settings but
 * stepping each copy sideways and wrapping its labels back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateHudElementCompass :CreateHudElement
{

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < numberOfLadderImages; i++) {
			RectTransform tempImage;
			tempImage = Instantiate (image);
			tempImage.transform.parent = gameObject.transform;
			tempImage.localPosition = new Vector3 (imageStartXpos, imageStartYpos, 0f);
			if (tempImage.GetComponentInChildren<Text> ()) {
				tempImage.GetComponentInChildren<Text> ().text = textData.ToString ();
			}
			textData += stepsToIncrement;
			// With step 5 the labels run 0, 5 … 355, and the next 360 resets to 0, so the strip
			// repeats every 72 marks.
			if (textData >= 359) { // reset 
				textData = 0;
			}
			imageStartXpos += tempImage.rect.width / 2;
		}
	}

}
