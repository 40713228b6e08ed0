/*
 * Base class for per-level completion scripts, each supplying HandleCompleteActions.
 */
using UnityEngine;

public abstract class LevelCompleteActions : MonoBehaviour {
	public float TimeToComplete;
	public abstract void HandleCompleteActions();
}
