// Small working replacements of the assets the game's scripts call: the Standard Assets aeroplane
// readouts and cameras, the RCC camera manager, the HUD-marker and map plug-ins, the waves, the
// Exploder plug-in and LeanTween. Only what the scripts call; drawing is a renderer's part.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
	/// <summary>
	/// The aeroplane's readouts, taken from its Rigidbody and Transform. A flight model is not rebuilt.
	/// </summary>
	public class AeroplaneController : MonoBehaviour
	{
		public static AeroplaneController Instance;
		public float MaxEnginePower = 40f;
		public GameObject Landing;

		void Awake()
		{
			Instance = this;
		}

		// Speed along the aeroplane's forward.
		public float ForwardSpeed => Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);

		// Bank in radians, -pi to pi.
		public float RollAngle
		{
			get
			{
				float z = transform.eulerAngles.z;
				return (z > 180 ? z - 360 : z) * Mathf.Deg2Rad;
			}
		}

		public float AdjustedHeightAboveLanding => transform.position.y - (Landing ? Landing.transform.position.y : 0f);
	}
}

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// A camera that eases toward its target's position and rotation.
	/// </summary>
	public class AutoCam : MonoBehaviour
	{
		public float MoveSpeed = 3f;
		public float TurnSpeed = 1f;
		public float RollSpeed = 0.2f;
		public Transform Target { get; private set; }

		public void SetTarget(Transform newTransform)
		{
			Target = newTransform;
		}

		void LateUpdate()
		{
			Follow(transform, Target, MoveSpeed, TurnSpeed);
		}

		internal static void Follow(Transform camera, Transform target, float move, float turn)
		{
			if (!target) return;
			camera.position = Vector3.Lerp(camera.position, target.position, move * Time.deltaTime);
			camera.rotation = Quaternion.Lerp(camera.rotation, target.rotation, turn * Time.deltaTime);
		}
	}
}

namespace UnityStandardAssets.Utility
{
	// Only imported by the scripts; nothing in it is called.
	internal static class Imported { }
}

namespace DG.Tweening
{
	// Only imported by the scripts; nothing in it is called.
	internal static class Imported { }
}

namespace Exploder
{
	/// <summary>
	/// Plain stand-in of the mesh fracture: no mesh is cut; the object is hidden, as if blown apart.
	/// </summary>
	public class ExploderObject : MonoBehaviour
	{
		public void Explode()
		{
			Debug.Log("ExploderObject: " + name + " explodes");
			gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// A camera that follows Target with the given forces.
/// </summary>
public class FollowTargetCamera : MonoBehaviour
{
	public Transform Target;
	public float PositionFolowForce = 1f;
	public float RotationFolowForce = 1f;

	void LateUpdate()
	{
		UnityStandardAssets.Cameras.AutoCam.Follow(transform, Target, PositionFolowForce, RotationFolowForce);
	}
}

public class RCCCamManager : MonoBehaviour
{
	public GameObject[] Cameras;

	public void HideAll()
	{
		foreach (var camera in Cameras) camera.SetActive(false);
	}
}

/// <summary>
/// Keeps the HUD markers and their state; drawing them on screen is a renderer's part.
/// </summary>
public class bl_HudManager : MonoBehaviour
{
	public static bl_HudManager instance;
	public List<bl_HudInfo> Huds = new List<bl_HudInfo>();
	public Transform LocalPlayer;

	void Awake()
	{
		instance = this;
	}

	public void CreateHud(bl_HudInfo info)
	{
		Huds.Add(info);
	}

	public void HideStateHud(bl_HudInfo info, bool hide)
	{
		info.Hide = hide;
	}
}

[Serializable]
public class bl_HudInfo
{
	public Transform m_Target;
	public bool ShowDynamically;
	public bool Hide;
}

/// <summary>
/// The minimap's state; drawing it is a renderer's part.
/// </summary>
public class MapCanvasController : MonoBehaviour
{
	public float radarDistance;
	public Transform playerTransform;
}

public class MapMarker : MonoBehaviour
{
	public Sprite markerSprite;
}

// The water surface: a behaviour that levels switch on and off; drawing it is a renderer's part.
public class TI_Waves : MonoBehaviour { }

public enum LeanTweenType
{
	notUsed,
	linear,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad
}

public class LTDescr
{
	internal GameObject target;
	internal float time, passed;
	internal Action<float> apply, onUpdate;
	internal Func<float, float> ease = t => t;

	public LTDescr setEase(LeanTweenType type)
	{
		ease = type switch
		{
			LeanTweenType.easeInQuad => t => t * t,
			LeanTweenType.easeOutQuad => t => t * (2 - t),
			LeanTweenType.easeInOutQuad => t => t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t,
			_ => t => t
		};
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}
}

/// <summary>
/// Tweens that run in the player loop on scaled time, until done or their object is destroyed.
/// </summary>
public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		var from = gameObject.transform.localPosition;
		return Add(gameObject, time, r => gameObject.transform.localPosition = from + (to - from) * r);
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		LTDescr tween = null;
		return tween = Add(gameObject, time, r => tween.onUpdate?.Invoke(from + (to - from) * r));
	}

	static LTDescr Add(GameObject target, float time, Action<float> apply)
	{
		var tween = new LTDescr { target = target, time = time, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	internal static void Update()
	{
		foreach (var tween in tweens.ToArray())
		{
			if (!tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			tween.passed += Time.deltaTime;
			float ratio = tween.time > 0 ? Mathf.Clamp01(tween.passed / tween.time) : 1;
			tween.apply(tween.ease(ratio));
			if (ratio >= 1) tweens.Remove(tween);
		}
	}

	internal static void Clear() => tweens.Clear();
}

public static class PlayerPrefsX
{
	public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;

	public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}
