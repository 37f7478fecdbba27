using UnityEngine;

// Every sound of the game goes through here: one looping music source and the one-shot effects,
// each at the volume the settings gave it.
public class SoundsManager : PersistentSingleton<SoundsManager>
{
    public float MusicVolume = 1f;
    public float SfxVolume = 1f;

    private AudioSource music;

    // the music source of the scene: the one playing before stops, the new one loops at the music volume
    public void PlayBackgroundMusic(AudioSource Music)
    {
        if (music != null)
        {
            music.Stop();
        }
        music = Music;
        music.loop = true;
        music.volume = MusicVolume;
        music.Play();
    }

    // an effect heard once where it happened
    public void PlaySound(AudioClip sfx, Vector3 location)
    {
        AudioSource.PlayClipAtPoint(sfx, location, SfxVolume);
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
