using UnityEngine;

/// <summary>
/// This class plays the looping background music clip through the sounds manager
/// and keeps its volume in line with the music volume setting.
/// </summary>
public class BackgroundMusic : PersistentHumbleSingleton<BackgroundMusic>
{
    public AudioClip SoundClip;

    protected AudioSource _source;

    protected virtual void Start()
    {
        // The source is built at runtime, so all of its settings are made here before it goes to
        // the sounds manager.
        _source = gameObject.AddComponent<AudioSource>();
        _source.playOnAwake = false;
        _source.spatialBlend = 0;
        _source.rolloffMode = AudioRolloffMode.Logarithmic;
        _source.loop = true;
        _source.clip = SoundClip;
        
        SoundsManager.Instance.PlayBackgroundMusic(_source);

    }

    void Update()
    {
        // The volume is read every frame so changes to the music setting apply while the clip
        // plays.
        _source.volume = SoundsManager.Instance.MusicVolume;
    }
}
