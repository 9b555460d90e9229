// Stand-in for Unity's engine: Physics (raycasts against box colliders), Collider, BoxCollider, Camera.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		// world axis-aligned bounds of the rotated, scaled box
		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Quaternion q = t.rotation;
				Vector3 h = Vector3.Scale(size * 0.5f, t.lossyScale);
				Vector3 c0 = q * new Vector3(h.x, 0f, 0f), c1 = q * new Vector3(0f, h.y, 0f), c2 = q * new Vector3(0f, 0f, h.z);
				Vector3 e = new Vector3(Math.Abs(c0.x) + Math.Abs(c1.x) + Math.Abs(c2.x), Math.Abs(c0.y) + Math.Abs(c1.y) + Math.Abs(c2.y), Math.Abs(c0.z) + Math.Abs(c1.z) + Math.Abs(c2.z));
				return new Bounds(t.TransformPoint(center), e * 2f);
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (Collider c in Host.LiveColliders())
			{
				float d;
				// Hits are tested against each collider's world axis-aligned bounds, so a rotated
				// box is hit over a larger region than in Unity, which tests the oriented box.
				// Only the collider is filled in, unlike Unity, which also reports point, normal
				// and distance.
				if (Intersect(ray, c.bounds, out d) && d <= best)
				{
					best = d;
					hit = true;
					hitInfo.m_Collider = c;
				}
			}
			return hit;
		}

		// slab test; a ray starting inside a box does not hit it (as in Unity)
		static bool Intersect(Ray ray, Bounds b, out float distance)
		{
			distance = 0f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float la = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
				float ha = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
				if (Math.Abs(da) < 1E-9f)
				{
					if (oa < la || oa > ha) return false;
					continue;
				}
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0f) return false;
			distance = tmin;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 60 in this stub, while Unity's field of view is settable.
		/// </summary>
		public float fieldOfView { get; } = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects())
				{
					if (!go.CompareTag("MainCamera") || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

		// perspective projection: x/y in pixels from the bottom-left, z the depth along the view direction
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (position - t.position);
			float z = Math.Abs(l.z) < 1E-6f ? 1E-6f : l.z;
			return new Vector3(Screen.width * 0.5f + l.x / z * Focal, Screen.height * 0.5f + l.y / z * Focal, l.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Transform t = transform;
			Vector3 dir = new Vector3((pos.x - Screen.width * 0.5f) / Focal, (pos.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray(t.position, t.rotation * dir);
		}
	}
}
