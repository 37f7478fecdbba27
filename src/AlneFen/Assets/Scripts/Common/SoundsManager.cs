using UnityEngine;

public class SoundsManager : PersistentSingleton<SoundsManager>
{
	public float MusicVolume = 0.3f;
	public float SfxVolume = 1f;

	protected AudioSource _backgroundMusic;

	public void PlayBackgroundMusic(AudioSource Music)
	{
		if (_backgroundMusic != null)
		{
			_backgroundMusic.Stop();
		}
		_backgroundMusic = Music;
		_backgroundMusic.volume = MusicVolume;
		_backgroundMusic.loop = true;
		_backgroundMusic.Play();
	}

	public void PlaySound(AudioClip sfx, Vector3 location)
	{
		// a temporary object plays the clip once where it happened, then goes
		GameObject temporaryAudioHost = new GameObject("TempAudio");
		temporaryAudioHost.transform.position = location;
		AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();
		audioSource.clip = sfx;
		audioSource.volume = SfxVolume;
		audioSource.Play();
		Destroy(temporaryAudioHost, sfx.length);
	}

	public void SetMusicVolume(float volume)
	{
		MusicVolume = volume;
	}

	public void SetSfxVolume(float volume)
	{
		SfxVolume = volume;
	}
}
