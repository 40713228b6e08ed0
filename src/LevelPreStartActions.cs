/*
 * Base class for per-level setup scripts, each supplying HandlePreLevel.
 */
using UnityEngine;

public abstract class LevelPreStartActions : MonoBehaviour {
	public float TimeToComplete;
	public abstract void HandlePreLevel();
}
