// Stand-in for UnityEngine.Collision.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; private set; }
		readonly Rigidbody body;

		public Collision(Collider other)
		{
			collider = other;
			body = other.attachedRigidbody;
		}

		/// <summary>The other rigidbody's object, else the other collider's, as in Unity.</summary>
		public GameObject gameObject { get { return body != null ? body.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}
}
