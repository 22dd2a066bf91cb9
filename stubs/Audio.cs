// Stand-in for the engine's audio and particle modules (AudioSource, AudioClip, ParticleSystem); not the engine itself.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		bool playing;
		float playedAt;
		// A clip plays for its length; a source with no clip plays until stopped.
		public bool isPlaying => playing && (clip == null || Time.time < playedAt + clip.length);
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public sealed class AudioClip : Object
	{
		/// <summary>Seconds; the scene gives each clip its length.</summary>
		public float length { get; set; }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
