// Stand-in for Unity's physics: axis-aligned boxes, rays, triggers and bodies without gravity or collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min => Center - Extents;
		internal Vector3 Max => Center + Extents;
		Vector3 Center => transform.position + Vector3.Scale(transform.lossyScale, center);
		Vector3 Extents
		{
			get
			{
				var e = Vector3.Scale(transform.lossyScale, size) / 2f;
				return new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>
	/// Bodies here never fall, since there is no gravity and no collision response, while Unity
	/// applies gravity to a new Rigidbody by default.
	/// </summary>
	public class Rigidbody : Component
	{
		const float fixedDeltaTime = 0.02f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;

		public Vector3 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		public void AddForce(Vector3 force) => velocity += force * fixedDeltaTime / mass;
		/// <summary>
		/// Torque is divided by mass here; Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) => angularVelocity += torque * fixedDeltaTime / mass;

		/// <summary>
		/// Falls off linearly to zero at the radius; the upwards modifier lowers the apparent centre.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier)
		{
			float distance = Vector3.Distance(position, explosionPosition);
			// With a radius of zero this reaches only a body exactly at the centre, whereas Unity
			// applies the full force at any distance in that case.
			if (distance <= radius)
				AddForce((position - explosionPosition + Vector3.up * upwardsModifier).normalized * force * (1f - distance / radius));
		}
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			float best = float.MaxValue;
			foreach (var box in Boxes())
			{
				float t = Enter(origin, direction, box.Min, box.Max);
				if (t > 0f && t < best)
					best = t;
			}
			hit = new RaycastHit { point = origin + direction * best };
			return best < float.MaxValue;
		}

		/// <summary>
		/// Where the ray enters the box, or a value not above zero when it misses or starts inside.
		/// </summary>
		static float Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max)
		{
			float near = 0f, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(direction[i]) < 1e-6f)
				{
					if (origin[i] < min[i] || origin[i] > max[i])
						return -1f;
					continue;
				}
				float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
				near = System.Math.Max(near, System.Math.Min(a, b));
				far = System.Math.Min(far, System.Math.Max(a, b));
			}
			return near <= far ? near : -1f;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Boxes().Where(box => Vector3.Distance(Clamp(position, box.Min, box.Max), position) <= radius).ToArray();
		}

		static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}

		static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
		{
			return Enumerable.Range(0, 3).All(i => aMin[i] <= bMax[i] && bMin[i] <= aMax[i]);
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter to both sides of each newly overlapping pair
		/// where one is a trigger and one has a body.
		/// </summary>
		internal static void Step(float deltaTime)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.velocity *= Mathf.Clamp01(1f - body.drag * deltaTime);
				body.position += body.velocity * deltaTime;
				body.transform.rotation = Quaternion.Euler(body.angularVelocity.x * Mathf.Rad2Deg * deltaTime, body.angularVelocity.y * Mathf.Rad2Deg * deltaTime, body.angularVelocity.z * Mathf.Rad2Deg * deltaTime) * body.transform.rotation;
			}
			var boxes = Boxes().Select(box => (box, min: box.Min, max: box.Max, body: box.GetComponent<Rigidbody>() != null)).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					if ((a.box.isTrigger || b.box.isTrigger) && (a.body || b.body) && Overlap(a.min, a.max, b.min, b.max))
						now.Add((a.box, b.box));
				}
			var entered = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;
			// Only entry is reported here; Unity also sends OnTriggerStay and OnTriggerExit, which
			// never arrive.
			foreach (var (a, b) in entered)
			{
				if (a && b)
				{
					Host.Broadcast(a.gameObject, "OnTriggerEnter", b);
					Host.Broadcast(b.gameObject, "OnTriggerEnter", a);
				}
			}
		}
	}
}
