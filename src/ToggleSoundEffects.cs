/*
 * On/off button for sound effects, started from and saved to UserConfig.
 */
using UnityEngine;

public class ToggleSoundEffects : ToggleButton {

    public AudioClip ConfirmationSound;

    #region UNITY_METHODS

    #endregion

    #region ABSTRACT_IMPLEMENTATION

    protected override void Action( bool isOn )
    {
        // The setting is saved first because Play returns early while sound effects are off.
        UserConfig.SetSoundFX( isOn );
        if( isOn )
            SoundManager.Instance.Play( ConfirmationSound );
    }
    protected override bool GetStartingValue()
    {
        return UserConfig.SoundFX;
    }
    #endregion
}
