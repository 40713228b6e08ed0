/*
 * On Start, fills this object's Text with its own name, or with its parent's name when
 * textFromParent is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetTextFromParentOrGameObjectName : MonoBehaviour
{
	public bool textFromParent=false;
	// Use this for initialization
	void Start ()
	{
		if (textFromParent) {
			GetComponent<Text> ().text = transform.parent.name;
		} else {
			GetComponent<Text> ().text = transform.name;
		}
	}


}
