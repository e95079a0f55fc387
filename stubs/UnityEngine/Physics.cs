// Stand-in for the Unity engine (not Unity's code): colliders, rigidbodies, rays and the main camera.
// Nothing integrates motion: the host delivers contacts with SendMessage("OnCollisionEnter", collision).
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box: centre and size in the object's space, scaled by its transform.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public enum ForceMode { Force, Impulse }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }
	[Flags]
	public enum CollisionFlags { None = 0, CollidedBelow = 4 }

	/// <summary>Keeps velocity and flags; AddForce changes the velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// Velocity changes at once in this stub, and a Force-mode push is scaled by one fixed
			// step; Unity collects forces and applies them during its next physics step.
			velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>A contact the host builds and delivers.</summary>
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Collision(Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject o in Engine.objects.ToArray())
			{
				if (o.destroyed || !o.activeInHierarchy) continue;
				foreach (Collider c in o.components.OfType<Collider>())
				{
					float d;
					if (!c.enabled || !Hit(c, ray, out d) || d > best) continue;
					best = d; found = true;
					hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
				}
			}
			return found;
		}

		static bool Hit(Collider c, Ray ray, out float distance)
		{
			Transform t = c.transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - c.center;
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - c.center - o;
			float[] ro = { o.x, o.y, o.z }, rd = { d.x, d.y, d.z }, half = { c.size.x / 2, c.size.y / 2, c.size.z / 2 };
			// Since tmin starts at 0, a ray whose origin lies inside the box hits it at distance
			// 0; Unity's Raycast does not detect a collider the ray starts inside.
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(rd[i]) < 1e-9f) { if (Math.Abs(ro[i]) > half[i]) { distance = 0; return false; } continue; }
				float t1 = (-half[i] - ro[i]) / rd[i], t2 = (half[i] - ro[i]) / rd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { distance = 0; return false; }
			}
			Vector3 local = new Vector3(ro[0] + rd[0] * tmin, ro[1] + rd[1] * tmin, ro[2] + rd[2] * tmin) + c.center;
			distance = Vector3.Distance(ray.origin, t.TransformPoint(local));
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		/// <summary>A perspective ray through a screen point (pixels, y up).</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 dir = new Vector3((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
			// The ray starts at the camera's position and pos.z is ignored; in Unity the ray
			// starts on the camera's near clip plane.
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
