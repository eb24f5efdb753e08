// Stand-in for UnityEngine.AudioSource: plays nothing, only keeps the state a real source would have.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;
		float endTime;

		/// <summary>True while looping, or until the clip's length has passed.</summary>
		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }

		public void Play()
		{
			playing = true;
			endTime = Time.time + (clip != null ? clip.length : 0f);
		}
	}
}
