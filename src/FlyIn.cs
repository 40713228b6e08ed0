/*
 * Slides an object sideways into its current local position from XOffset units away, and can then
 * slide it out the other way or pause the game. MoveObject records the resting X and the exit
 * point, and StartFlyOutAnim uses both.
 */
using UnityEngine;
using System.Collections;

public class FlyIn : MonoBehaviour {

	public float Time = 1f;
	public float XOffset = 1000f;
	public float Delay = 0;
	public LeanTweenType TweenType;

	public bool FlyInOnStart;
	public bool FlyInOnEnabled;
	public enum FlyInUIDirection {
		Left,
		Right
	};
	public FlyInUIDirection FlyInDirection;

	public bool FlyOut;
	public bool HideAfter;
	public bool PauseAfter;
	public float FlyOutDelay = 2f;

	float startX;
	float nextX;
	float endX;

	void Start () {
		if(FlyInOnStart){
			StartFlyIn();
		}
	}

	void OnEnable(){
		if(FlyInOnEnabled){
			StartFlyIn();
		}
	}
		
	public void StartFlyIn(){
		StartCoroutine(MoveObject());
	}
		
	/// <summary>
	/// Example: Left, resting X 0, XOffset 1000: the object jumps to -1000, tweens to 0, and endX
	/// becomes +1000.
	/// </summary>
	IEnumerator MoveObject(){

		startX = gameObject.transform.localPosition.x;
		nextX = gameObject.transform.localPosition.x;
		endX = gameObject.transform.localPosition.x; 

		if(FlyInDirection == FlyInUIDirection.Left){
			nextX -= XOffset;
			endX = startX + XOffset;
		}
		if(FlyInDirection == FlyInUIDirection.Right){
			nextX += XOffset;
			endX = startX - XOffset;
		}
			
		gameObject.transform.localPosition = new Vector3(nextX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z );

		yield return new WaitForSeconds(Delay);

		LeanTween.moveLocal(gameObject, new Vector3(startX, transform.localPosition.y, transform.localPosition.z ) , Time).setEase(TweenType);

		yield return new WaitForSeconds(Time);

		// FlyOut wins, so PauseAfter only applies when FlyOut is off.
		if(FlyOut){
			yield return new WaitForSeconds(FlyOutDelay);
			StartCoroutine(StartFlyOutAnim());
		}
		else if(PauseAfter){
			yield return new WaitForSeconds(FlyOutDelay);
			// Fully qualified because the Time field hides UnityEngine.Time.
			UnityEngine.Time.timeScale = 0;
		}

	}
		

	public void StartFlyOut(){
		StartCoroutine(StartFlyOutAnim());
	}

	/// <summary>
	/// endX is only set by MoveObject, so a fly-out needs a fly-in to have run first.
	/// </summary>
	IEnumerator StartFlyOutAnim(){
		
		LeanTween.moveLocal(gameObject, new Vector3(endX, transform.localPosition.y, transform.localPosition.z ) , Time).setEase(TweenType);

		yield return new WaitForSeconds(Time);

		if(HideAfter){
			gameObject.SetActive(false);
		}

		// Putting the object back at its resting X lets a later fly-in reuse the same offsets.
		gameObject.transform.localPosition = new Vector3(startX, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z );
	}
		
}
