// Stand-in for UnityEngine.Collider: a world box (rotation ignored) for the stand-in physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>
		/// This ignores enabled and the object's active state; Unity gives an empty box for a
		/// disabled collider or an inactive object.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		protected Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 scale = transform.lossyScale;
			size = Vector3.Scale(size, scale);
			return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Max(size, -size));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.one * (2f * r));
			}
		}
	}

	/// <summary>Has no volume here: it never overlaps and is never hit.</summary>
	public class MeshCollider : Collider
	{
	}
}
