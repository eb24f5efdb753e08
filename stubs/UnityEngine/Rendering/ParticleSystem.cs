// Stand-in for UnityEngine.ParticleSystem: shows nothing, keeps time; a Behaviour here so the loop ticks it.
namespace UnityEngine
{
	/// <summary>Plays for duration seconds each time it is enabled, then deactivates its object (stop action Disable), so pooled effects go back to their pool.</summary>
	public class ParticleSystem : Behaviour
	{
		public float duration = 1f;
		float endTime;

		void OnEnable()
		{
			endTime = Time.time + duration;
		}

		void Update()
		{
			if (Time.time >= endTime) gameObject.SetActive(false);
		}
	}
}
