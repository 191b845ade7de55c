/*
 * Holds the scene's audio sources and alternates two lounge songs: each frame Update starts one
 * once the other is silent and flips isSong1, while Play and Stop ignore null sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioLibrary : IXTELIXSingleton<AudioLibrary>
{
    /// <summary>
    /// True means Update next starts loungeSong1, once loungeSong2 is not playing.
    /// </summary>
    private bool isSong1 = true;

    public AudioSource			idleCraneAudio;
	public AudioSource			craneLiftLower;
	public AudioSource			craneBoom;
	public AudioSource          craneSwing;
    public AudioSource          ambientMenusSound;
    public AudioSource          loungeSong1;
    public AudioSource          loungeSong2;
    
    void Update()
    {
        if ( this.isSong1 && !this.loungeSong2.isPlaying)
        {
            this.Play(loungeSong1, 0.5f);
            isSong1 = false;
        }
        if( !this.isSong1 && !this.loungeSong1.isPlaying)
        {
            this.Play(loungeSong2, 0.5f);
            isSong1 = true;
        }
    }

    public void Play( AudioSource sound, float _volume = 1.0f)
    {
        if(sound != null && !sound.isPlaying)
        {
            sound.Play();
        }
        if (sound != null)
        {
            // Volume is applied even to a source that is already playing, and a negative value
            // such as -0.5 becomes 0.5.
            sound.volume = Mathf.Abs(_volume);
        }
    }

    public void Stop(AudioSource sound)
    {
        if (sound != null && sound.isPlaying)
        {
            sound.Stop();
        }
    }
}
