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

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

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
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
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
		public Vector3 relativeVelocity;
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
					Vector3 normal;
					if (!c.enabled || !Hit(c, ray, out d, out normal) || d > best) continue;
					best = d; found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = normal };
				}
			}
			return found;
		}

		static bool Hit(Collider c, Ray ray, out float distance, out Vector3 normal)
		{
			Transform t = c.transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - c.center;
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - c.center - o;
			float[] ro = { o.x, o.y, o.z }, rd = { d.x, d.y, d.z }, half = { c.size.x / 2, c.size.y / 2, c.size.z / 2 };
			float tmin = 0, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(rd[i]) < 1e-9f) { if (Math.Abs(ro[i]) > half[i]) { distance = 0; normal = Vector3.zero; return false; } continue; }
				float t1 = (-half[i] - ro[i]) / rd[i], t2 = (half[i] - ro[i]) / rd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) { distance = 0; normal = Vector3.zero; return false; }
			}
			Vector3 local = new Vector3(ro[0] + rd[0] * tmin, ro[1] + rd[1] * tmin, ro[2] + rd[2] * tmin) + c.center;
			distance = Vector3.Distance(ray.origin, t.TransformPoint(local));
			Vector3 n = axis == 0 ? new Vector3(-Math.Sign(rd[0]), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(rd[1]), 0) : new Vector3(0, 0, -Math.Sign(rd[2]));
			normal = (t.rotation * n).normalized;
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
			return new Ray(transform.position, transform.rotation * dir);
		}
	}
}
