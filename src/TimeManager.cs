using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Eases Time.timeScale toward a target, using real time so the easing is not slowed by the slow
/// motion itself.
/// </summary>
public class TimeManager : MonoBehaviour {
    
    #region Variables
    public static TimeManager Instance;

    int index = 0;
    public AudioClip m_AccelerateSoundEffect;
    public List<AudioClip> m_SlowMoSoundEffects = new List<AudioClip>();

    float m_TransitionDuration = 0.5f;
    public float DefaultTransitionDuration = 0.5f;
    float m_TransitionStartTime;

    float m_TargetTimeScale = 1.0f;
    bool m_TemporarySlowDown = false;
    float m_TemporaryEndTime;

    public float SlowedTimeScale = 0.25f;

    bool isOn = false;
    bool forceToggle = false;
    public float SlowMoMaxFrequency = 5; // In Seconds  
    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Time.timeScale = 1.0f;
    }

    void Update()
    {
        if( Input.GetKeyDown( KeyCode.K ) )
            SoundManager.Instance.Play( SlowMoSoundEffect );

        // A temporary slowdown ends by real time: once the end time passes, the target goes back
        // to 1 and the vignette is hidden.
        if( m_TemporarySlowDown )
        {
            // We are currently slowing down, check if the slowdown is over and hide post-effects
            if( Time.realtimeSinceStartup > m_TemporaryEndTime )
            {
                m_TargetTimeScale = 1.0f;
                m_TemporarySlowDown = false;
                FXManager.Instance.HideVignetteKill();
            }
        }

        if( Time.timeScale != m_TargetTimeScale )
        {
            // Lerp moves from the current scale each frame and t grows from the transition start;
            // once t reaches 1 the scale equals the target. With a 0.5 s duration, that takes half
            // a second.
            float t = ( Time.realtimeSinceStartup - m_TransitionStartTime ) / m_TransitionDuration;
            Time.timeScale = Mathf.Lerp( Time.timeScale, m_TargetTimeScale, t );
        }
    }

    #endregion

    #region UTILITY_TIMESCALE
    public void StartSlowMoEffect( float timescale, float duration )
    {
        StartSlowMoEffect( timescale, duration, DefaultTransitionDuration );
    }

    public void StartSlowMoEffect( float timescale, float duration, float transitionDuration )
    {
        // While slow motion is held on by EnableSlowMo, temporary effects are ignored.
        if( forceToggle )
           return;

        m_TemporarySlowDown = true;
        // A zero duration is treated as one second.
        if( duration == 0.0f )
            duration = 1.0f;

        m_TransitionStartTime = Time.realtimeSinceStartup;
        m_TransitionDuration = transitionDuration;
        m_TargetTimeScale = timescale;
        m_TemporaryEndTime = Time.realtimeSinceStartup + duration;

        SoundManager.Instance.Play( SlowMoSoundEffect );
        
        FXManager.Instance.ShowVignetteKill();
    } 

    public AudioClip SlowMoSoundEffect
    {
        get{
            // Stepping 1 to Count-1 places never lands on the same clip twice in a row when there
            // are two or more clips; with one clip Range(1, 1) gives 1, the index wraps back to 0
            // and that clip repeats.
            index += Random.Range( 1, m_SlowMoSoundEffects.Count );
            index %= m_SlowMoSoundEffects.Count;
            return m_SlowMoSoundEffects[index];
        }
    }

    public void ToggleSlowMotion()
    {
        if( isOn )
            DisableSlowMo();
        else
            EnableSlowMo();
    }

    /// <summary>
    /// Sets forceToggle so StartSlowMoEffect is ignored until DisableSlowMo runs.
    /// </summary>
    public void EnableSlowMo()
    {
        forceToggle = true;
        // Cancels any pending temporary slowdown so its expiry cannot reset the target to 1; its
        // vignette is hidden here instead.
        if( m_TemporarySlowDown )
            FXManager.Instance.HideVignetteKill();
        m_TemporarySlowDown = false; // We are overriding every other slowdown

        m_TransitionDuration = DefaultTransitionDuration;
        m_TransitionStartTime = Time.realtimeSinceStartup;
        m_TargetTimeScale = SlowedTimeScale;
        SoundManager.Instance.Play( SlowMoSoundEffect );
        isOn = true;
    }

    public void DisableSlowMo()
    {
        forceToggle = false;
        m_TransitionDuration = DefaultTransitionDuration;
        m_TransitionStartTime = Time.realtimeSinceStartup;
        m_TargetTimeScale = 1.0f;
        SoundManager.Instance.Play( m_AccelerateSoundEffect );

        isOn = false;
    }
    #endregion 
}
