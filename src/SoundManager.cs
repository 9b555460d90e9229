/*
 * Plays sound effects through the one AudioSource on its object, which other scripts reach through
 * the static Instance set at wake. Each play method first checks the sound-effect setting in
 * UserConfig and does nothing while it is off. Every frame the pitch follows Time.timeScale, so
 * sounds slow down during slow motion, and a value given to SetPitch only lasts until the next
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

    #region VARIABLES
    public static SoundManager Instance;
    AudioSource MenuSoundAudioSource;
    #endregion

    #region MEMBERS

    [Header("Misc Sounds")]
    public AudioClip OrbRainSound;
    public AudioClip CarouselClickSound;
    public AudioClip ShakeSound;
    public AudioClip AddMoneySound;
    public AudioClip DailyChallengeComplete;
    public AudioClip ChestOpenSound;
    public AudioClip PowerUpSound;
    public AudioClip TeleportSound;
    public AudioClip ScreenshotSound;
    public AudioClip EpicDrums;

    [Header("Enemy Sounds")]
    public AudioClip Basic_Move;

    [Header("Power Up Sounds")]
    public AudioClip CamoStart;
    public AudioClip CamoEnd;
    public AudioClip CloneStart;

    public List<AudioClip> MissionStartSounds = new List<AudioClip>(); 
    #endregion

    #region UNITY_METHODS
    void Awake()
    {
        Instance = this;
        // Expects an AudioSource on the same object, and Play and PlayInLoop skip playing when
        // none was found.
        MenuSoundAudioSource = GetComponent<AudioSource>();

        Debug.LogError("[SoundManager] Update checks timescale");
    }

    public void SetPitch( float p )
    {
        MenuSoundAudioSource.pitch = p;
    }

    void Update()
    {
        // For example, a timeScale of 0.25 plays clips at a quarter of their pitch.
        MenuSoundAudioSource.pitch = Time.timeScale;    
    }

    public void Play( AudioClip clip )
    {
        if( !UserConfig.SoundFX )
            return;

        if( MenuSoundAudioSource != null && clip != null )
            MenuSoundAudioSource.PlayOneShot( clip );
    }

    public void PlayInLoop( AudioClip clip )
    {
        if( !UserConfig.SoundFX )
            return;

        if( MenuSoundAudioSource != null && clip != null ) {
            // A loop replaces the source's clip and runs until StopLooping, while one-shots from
            // Play layer on top on the same source.
            MenuSoundAudioSource.loop = true;
            MenuSoundAudioSource.clip = clip;
            MenuSoundAudioSource.Play();
        }
    }

    public void StopLooping()
    {
        MenuSoundAudioSource.loop = false;
        MenuSoundAudioSource.Stop();
    }

    public void PlayAtVolume( AudioClip clip, float volume )
    {
        if( !UserConfig.SoundFX )
            return;
        float previousVolume = MenuSoundAudioSource.volume;
        MenuSoundAudioSource.volume = volume;
        if( MenuSoundAudioSource != null && clip != null )
            MenuSoundAudioSource.PlayOneShot( clip );
        MenuSoundAudioSource.volume = previousVolume;
    }
    #endregion

    #region ACCESSOR
    public AudioClip MissionStartSound
    {
        get{
            // With int bounds, Random.Range excludes the upper bound, so three clips give an index
            // of 0, 1 or 2.
            return MissionStartSounds[Random.Range( 0, MissionStartSounds.Count )];
        }
    }    
    #endregion
}
