/*
 * Before the level starts, schedules removal of the flashing accelerator outline after
 * AccelOutlineRemoveTime seconds. One second later, it sets FadeOutline to its end colour.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level_0_PreStartActions : LevelPreStartActions 
{
	public OutlineFadeInOut AccelOutline;
	public float AccelOutlineRemoveTime = 4f;
	public Color AccelOutlineEndColor;
	public Outline FadeOutline;

	public override void HandlePreLevel()
	{
		Invoke ("StopAccelFlashing", AccelOutlineRemoveTime);
		Invoke ("ResetAccelOutline", AccelOutlineRemoveTime+1);
	}

	void StopAccelFlashing()
	{
		// Only the OutlineFadeInOut component is destroyed; its GameObject stays.
		Destroy (AccelOutline);
	}

	void ResetAccelOutline()
	{
		FadeOutline.effectColor = AccelOutlineEndColor;
	}
}
