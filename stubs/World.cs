// Stand-in for the Unity engine's scene components (UnityEngine, UnityEngine.UI, UnityEngine.Analytics,
// UnityEditor): transforms, a plain physics of boxes (velocity, triggers from overlapping bounds,
// raycasts), sound, animation, particles and UI as state only. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	public class Transform : Component
	{
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentRef;
			set => SetParent(value);
		}

		// Keeps the world position and rotation, as the engine does.
		public void SetParent(Transform p)
		{
			var pos = position;
			var rot = rotation;
			parentRef?.children.Remove(this);
			parentRef = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		internal void Adopt(Transform old)
		{
			(localPosition, localRotation, localScale, parentRef, children) = (old.localPosition, old.localRotation, old.localScale, old.parentRef, old.children);
			if (parentRef) parentRef.children[parentRef.children.IndexOf(old)] = this;
			children.ForEach(c => c.parentRef = this);
		}

		public Vector3 position
		{
			// World position here ignores every parent's scale: a child at local (1, 0, 0) under a
			// parent scaled by 2 sits 1 unit away, where Unity would place it 2 units away.
			get => parentRef ? parentRef.position + parentRef.rotation * localPosition : localPosition;
			set => localPosition = parentRef ? Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position) : value;
		}

		public Quaternion rotation
		{
			get => parentRef ? parentRef.rotation * localRotation : localRotation;
			set => localRotation = parentRef ? Quaternion.Inverse(parentRef.rotation) * value : value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// The angle is in radians, about an axis in local space.
		public void RotateAroundLocal(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;

		public Quaternion rotation
		{
			get => transform.rotation;
			set => transform.rotation = value;
		}

		public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z) / mass;

		/// <summary>
		/// The torque is divided by mass here; Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode) => angularVelocity += rotation * new Vector3(x, y, z) / mass;

		internal void Step(float dt)
		{
			// No gravity is applied in this stub, unlike a Unity Rigidbody, whose useGravity is on
			// by default.
			velocity *= Math.Max(0, 1 - drag * dt);
			angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
			transform.position += velocity * dt;
			rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * rotation;
		}
	}

	/// <summary>
	/// A box of the given size about its object's position (rotation is not taken into account).
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;
		/// <summary>
		/// The box here ignores the transform's scale, unlike a Unity BoxCollider, whose bounds
		/// grow with the object's world scale.
		/// </summary>
		internal Vector3 min => transform.position + center - size / 2;
		internal Vector3 max => transform.position + center + size / 2;
	}

	public class HingeJoint : Component { }

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var dir = direction.normalized;
			float best = maxDistance;
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Vector3 lo = c.min, hi = c.max;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-6f)
					{
						if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray that starts inside a collider does not hit it, as in the engine.
				if (near >= 0 && near <= far && near <= best)
				{
					best = near;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform;
		}

		// One fixed step: bodies move, then triggers hear of the boxes that began, go on or ended
		// overlapping.
		internal static void Step()
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.Step(Time.fixedDeltaTime);
			var colliders = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
			{
				foreach (var b in colliders)
				{
					// Pairs are found here with no Rigidbody on either object; Unity sends trigger
					// messages only when at least one of the two has one.
					if (a.id < b.id && (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			}
			foreach (var pair in now) Tell(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToArray()) Tell(pair, "OnTriggerExit");
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (amax[i] < bmin[i] || bmax[i] < amin[i]) return false;
			}
			return true;
		}

		static void Tell((Collider a, Collider b) pair, string message)
		{
			foreach (var c in pair.a.gameObject.components.ToArray()) EngineLoop.Send(c, message, pair.b);
			foreach (var c in pair.b.gameObject.components.ToArray()) EngineLoop.Send(c, message, pair.a);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called; in Unity it turns false by itself when the
		/// clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Renderer : Behaviour { }

	public class Animator : Behaviour
	{
		// The triggers set, in order; playing them is a renderer's part.
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class ParticleSystem : Component
	{
		public ColorOverLifetimeModule colorOverLifetime { get; } = new ColorOverLifetimeModule();

		public class ColorOverLifetimeModule
		{
			public bool enabled;
			public MinMaxGradient color;
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;
			public MinMaxGradient(Gradient gradient) => this.gradient = gradient;
		}
	}

	public class Sprite : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	public class Scrollbar : MonoBehaviour
	{
		public float value;
	}

	public abstract class BaseMeshEffect : MonoBehaviour
	{
		public bool IsActive() => isActiveAndEnabled;
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Outline : BaseMeshEffect
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
		// Drawing the outline is a renderer's part.
		public override void ModifyMesh(VertexHelper vh) { }
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public int currentVertCount => vertices.Count;
		public void AddVert(UIVertex v) => vertices.Add(v);
		public void GetUIVertexStream(List<UIVertex> stream) => stream.AddRange(vertices);
		public void PopulateUIVertex(ref UIVertex v, int i) => v = vertices[i];
		public void SetUIVertex(UIVertex v, int i) => vertices[i] = v;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		// No analytics service here: the event is logged.
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
	}
}

namespace UnityEditor
{
	using UnityEngine;

	public static class AssetDatabase
	{
		// Writes a mesh asset as its vertices ("v x y z") and triangles ("f a b c").
		public static void CreateAsset(Object asset, string path)
		{
			// Anything but a Mesh throws InvalidCastException here; Unity's CreateAsset also takes
			// other asset types.
			var mesh = (Mesh)asset;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, mesh.vertices.Select(v => FormattableString.Invariant($"v {v.x} {v.y} {v.z}"))
				.Concat(mesh.triangles.Chunk(3).Select(t => "f " + string.Join(" ", t))));
		}
	}
}
