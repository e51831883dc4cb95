// Stand-in for Unity (UnityEngine): audio sources, clips and the listener. No sound is made; a source plays from Play until Stop (a clip has no length here).
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public float spatialBlend;
		public AudioRolloffMode rolloffMode;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
