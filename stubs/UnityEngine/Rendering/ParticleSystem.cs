// Stand-in for UnityEngine.ParticleSystem: shows nothing, keeps time; a Behaviour here so the loop ticks it.
namespace UnityEngine
{
	public enum ParticleSystemStopAction { None, Disable, Destroy }

	public class ParticleSystem : Behaviour
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake = true;
		/// <summary>Disable (the default here) deactivates the object when it ends, so pooled effects go back to their pool.</summary>
		public ParticleSystemStopAction stopAction = ParticleSystemStopAction.Disable;
		bool playing;
		float endTime;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			endTime = Time.time + duration;
		}

		public void Stop() { playing = false; }

		void OnEnable()
		{
			if (playOnAwake) Play();
		}

		void Update()
		{
			if (!playing || loop || Time.time < endTime) return;
			playing = false;
			if (stopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
			else if (stopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
		}
	}
}
