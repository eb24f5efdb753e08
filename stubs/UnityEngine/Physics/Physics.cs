// Stand-in for UnityEngine.Physics: boxes without rotation, rays, and trigger/collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>One physics step: moves rigidbodies, then sends enter/exit messages for pairs whose boxes start or stop overlapping.</summary>
		public static void Simulate(float step)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (!rb.isKinematic) rb.transform.position += rb.velocity * step;
			}

			Collider[] cols = Solid();
			Rigidbody[] rbs = cols.Select(c => c.attachedRigidbody).ToArray();
			Bounds[] boxes = cols.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
			{
				for (int j = i + 1; j < cols.Length; j++)
				{
					if ((rbs[i] == null && rbs[j] == null) || rbs[i] == rbs[j] || !boxes[i].Intersects(boxes[j])) continue;
					var pair = (cols[i], cols[j]);
					now.Add(pair);
					if (!touching.Remove(pair) && !touching.Remove((cols[j], cols[i]))) entered.Add(pair);
				}
			}
			var left = touching.Where(p => cols.Contains(p.Item1) && cols.Contains(p.Item2)).ToList();
			touching = now;

			// Only trigger pairs get an exit message here; Unity also sends OnCollisionExit, and
			// it sends Stay messages every step, which this never does.
			foreach (var (a, b) in left)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerExit", b);
					Send(b, "OnTriggerExit", a);
				}
			}
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
				}
				else if (Moving(a) || Moving(b))
				{
					Send(a, "OnCollisionEnter", new Collision(b));
					Send(b, "OnCollisionEnter", new Collision(a));
				}
			}
		}

		static bool Moving(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null && !rb.isKinematic;
		}

		/// <summary>To the collider's object, and to its rigidbody's object when that is another one, as Unity does; not to objects made inactive meanwhile.</summary>
		static void Send(Collider to, string message, object arg)
		{
			if (to == null || !to.gameObject.activeInHierarchy) return;
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static Collider[] Solid()
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !(c is MeshCollider)).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			RaycastHit[] hits = Cast(new Ray(origin, direction), 0f, maxDistance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			return Cast(new Ray(origin, direction), radius, maxDistance);
		}

		/// <summary>Hits sorted by distance. A sphere cast also reports boxes it starts in, at distance 0.</summary>
		static RaycastHit[] Cast(Ray ray, float radius, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Solid())
			{
				Bounds box = c.bounds;
				// This grows the box by the radius on every side, so the swept sphere acts as a
				// box with square corners and can hit near corners where Unity would miss.
				box.Expand(radius * 2f);
				float d;
				// A starting overlap gets the ray origin as its point here; Unity reports
				// Vector3.zero instead.
				if (radius > 0f && box.Contains(ray.origin)) d = 0f;
				else if (!box.IntersectRay(ray, out d) || d > maxDistance) continue;
				hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
