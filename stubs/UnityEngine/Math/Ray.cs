// Stand-in for UnityEngine.Ray and UnityEngine.RaycastHit.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		/// <summary>
		/// Unity gives the attached rigidbody's transform first; this never does.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
