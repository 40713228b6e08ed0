/*
 * Pulses an Outline's alpha from 0 to 1 and back, endlessly, using the Outline on this object if
 * none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;


public class OutlineFadeInOut : MonoBehaviour {
public Outline FadeOutline;
	public float FadeSpeed = 1f;

	void Start(){
		if(FadeOutline == null){
			FadeOutline = GetComponent<Outline> ();
		}


		StartCoroutine(FadeOutlineInOut());
	}

	/// <summary>
	/// FadeSpeed is seconds per half cycle, so larger means slower; each pass starts a fresh
	/// coroutine to repeat.
	/// </summary>
	IEnumerator FadeOutlineInOut(){

		LeanTween.value(gameObject, 0, 1,FadeSpeed)
			.setOnUpdate(
				(float val)=>{
					Color c = FadeOutline.effectColor;
					c.a = val;
					FadeOutline.effectColor = c;
				}
			);
		yield return new WaitForSeconds(FadeSpeed);
	
		LeanTween.value(gameObject, 1, 0,FadeSpeed)
			.setOnUpdate(
				(float val)=>{
					Color c = FadeOutline.effectColor;
					c.a = val;
					FadeOutline.effectColor = c;
				}
			);
		yield return new WaitForSeconds(FadeSpeed);
		StartCoroutine(FadeOutlineInOut());

	}
		
	void OnDestroy(){
		StopAllCoroutines();
	}
}
