// Stand-in for the Unity engine (not Unity itself): cameras, rays and colliders. Rays are plain
// pinhole or orthographic maths; physics never simulates, so collision and trigger callbacks come
// only from a SendMessage.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal float fieldOfView = 60f;
		internal bool orthographic;
		internal float orthographicSize = 5f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		float HalfHeight(float depth) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth; }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			return transform.position + transform.rotation * new Vector3((2 * v.x - 1) * h * Aspect, (2 * v.y - 1) * h, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * Aspect) + 1) / 2, (local.y / h + 1) / 2, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1));
			return new Ray(near, far - near);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Every collider is an axis-aligned box of the lossy scale centred on the
				// position, ignoring rotation and the collider's own shape and size. Unity's
				// bounds follow the actual collider.
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class CharacterController : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		/// <summary>
		/// Empty in this stub; Unity switches off collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) { }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}

		// The nearest enabled collider on an active object whose bounds the ray crosses within the
		// distance; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled) continue;
				float t;
				if (Cross(ray, c.bounds, out t) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Cross(Ray r, Bounds b, out float enter)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			enter = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			enter = near;
			return near <= far && near > 0;
		}
	}
}
