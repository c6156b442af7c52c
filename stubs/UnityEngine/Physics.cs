// Stand-in for the game engine's physics and camera, not a physics engine: rigidbodies move by
// their velocity under gravity and drag, OnCollisionEnter goes to both objects when a rigidbody's
// collider bounds first overlap another collider's, and a sphere cast finds the nearest collider
// along a ray. The camera maps screen points to rays and back (perspective).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;

		// A body of unit mass: a force changes the velocity over one step.
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
		public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.rotation * torque * Time.deltaTime;
	}

	public class Collider : Component
	{
		public Bounds bounds => new Bounds(transform.position, this is BoxCollider box ? box.size : Vector3.one);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public Transform transform;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public bool Intersects(Bounds b) =>
			min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var scene = Engine.objects.ToArray();
			foreach (var rb in scene.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null))
			{
				rb.velocity = (rb.velocity + gravity * dt) * Mathf.Clamp01(1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				rb.angularVelocity *= Mathf.Clamp01(1 - rb.angularDrag * dt);
				float turn = rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (turn > 0) rb.transform.rotation = Quaternion.AngleAxis(turn, rb.angularVelocity) * rb.transform.rotation;
			}
			var colliders = scene.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
			var bounds = colliders.Select(c => c.bounds).ToArray();
			var moving = colliders.Select(c => c.rigidbody != null).ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((!moving[i] && !moving[j]) || !bounds[i].Intersects(bounds[j])) continue;
					touching.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = b.transform });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = a.transform });
				}
			contacts = touching;
		}

		/// <summary>The nearest collider that a sphere of this radius meets along the ray; layer 2 (Ignore Raycast) is passed over.</summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Engine.objects.Where(g => g.layer != 2).Select(g => g.GetComponent<Collider>()).Where(c => c != null))
			{
				var b = c.bounds;
				Vector3 lo = b.min - Vector3.one * radius, hi = b.max + Vector3.one * radius;
				float near = 0, far = float.MaxValue;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = ray.origin[axis], d = ray.direction[axis];
					if (Math.Abs(d) < 1e-6f)
					{
						if (o < lo[axis] || o > hi[axis]) far = -1;
						continue;
					}
					float t1 = (lo[axis] - o) / d, t2 = (hi[axis] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { transform = c.transform, distance = near };
			}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => Screen.width / (float)Screen.height;

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3(
			(position.x / Screen.width * 2 - 1) * TanHalf * Aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1));

		/// <summary>The screen point of a world position; z is its depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
		}
	}
}
