// Stand-in for UnityEngine.Camera: draws nothing; projects world points like a perspective camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Pixels from the lower left; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float w = h * pixelWidth / pixelHeight;
			return new Vector3((p.x / w * 0.5f + 0.5f) * pixelWidth, (p.y / h * 0.5f + 0.5f) * pixelHeight, p.z);
		}
	}
}
