// Stand-in for the game engine's UnityEngine assets, built-in components and plain physics (not the engine): Texture, Material, Renderer, Light, AudioSource, Animator, Rigidbody, Camera, Collider, Physics.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	// A blank placeholder: only its name and size.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		public Material[] sharedMaterials { get => mats; set => mats = value ?? new Material[0]; }
		/// <summary>
		/// Both properties share one array here, so materials gives the shared Material objects
		/// themselves, unlike Unity, whose materials hands back per-renderer copies.
		/// </summary>
		public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		// Sources play on awake, as the engine's default.
		public bool isPlaying { get; private set; } = true;
		public bool isPaused { get; private set; }
		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string StateName { get; private set; } = "";
		/// <summary>
		/// Play only records the name in this stub; Unity's Animator moves its state machine to
		/// that state.
		/// </summary>
		public void Play(string stateName) => StateName = stateName;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => (float)Screen.width / Screen.height;

		// Screen point in pixels, bottom-left origin.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = pos.x / Screen.width * 2f - 1f, ny = pos.y / Screen.height * 2f - 1f;
			Vector3 dir = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
			// The ray starts at the camera position in this stub; Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * dir);
		}

		// Pixels, bottom-left origin; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (l.z == 0f) return new Vector3(0, 0, 0);
			return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1f) / 2f * Screen.width, (l.y / (l.z * TanHalf) + 1f) / 2f * Screen.height, l.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Only BoxCollider gives a box, so any other collider here never overlaps and is never hit
		/// by Raycast, while Unity tests each collider by its own shape.
		/// </summary>
		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = default; return false; }

		internal bool Overlaps(Collider o)
		{
			if (!Box(out Vector3 a0, out Vector3 a1) || !o.Box(out Vector3 b0, out Vector3 b1)) return false;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	// An axis-aligned box at the object's world position + center; rotation and scale are ignored.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center, h = size / 2f;
			min = c - h; max = c + h;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

		// Nearest box hit of enabled colliders on active objects in the mask; a ray starting inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = float.PositiveInfinity;
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled || !col.Box(out Vector3 min, out Vector3 max)) continue;
					double tin = double.NegativeInfinity, tout = double.PositiveInfinity;
					bool miss = false;
					for (int k = 0; k < 3 && !miss; k++)
					{
						double o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z;
						double v = k == 0 ? d.x : k == 1 ? d.y : d.z;
						double lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
						if (Math.Abs(v) < 1e-12) { miss = o < lo || o > hi; continue; }
						double t1 = (lo - o) / v, t2 = (hi - o) / v;
						tin = Math.Max(tin, Math.Min(t1, t2));
						tout = Math.Min(tout, Math.Max(t1, t2));
					}
					if (miss || tin > tout || tin < 0 || tin > maxDistance || tin >= best) continue;
					best = (float)tin;
					hitInfo = new RaycastHit { collider = col, point = origin + d * best, distance = best };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
