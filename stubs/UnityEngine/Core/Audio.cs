// Stand-in for Unity's audio: clips are named placeholders and sources keep their settings; nothing is heard.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioClip : Object
	{
		// a blank placeholder: no sound, no length
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float spatialBlend;
		public AudioRolloffMode rolloffMode;
		public float volume = 1f;
		internal bool playing;

		public void Play()
		{
			playing = clip != null;
		}

		public void Stop()
		{
			playing = false;
		}

		// a one-shot: a source of its own plays the clip at the point and goes once the clip is over
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject host = new GameObject("One shot audio");
			host.transform.position = position;
			AudioSource source = host.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(host, clip.length);
		}
	}
}
