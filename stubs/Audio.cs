// Stand-in for the engine's audio and particle modules (AudioSource, AudioClip, ParticleSystem); not the engine itself.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public sealed class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
