/*
 * On/off button for ambient sound that starts from the stored setting, and on each click saves the
 * new value and tells ambient sound and background music to check it again.
 */
using UnityEngine;

public class ToggleAmbiantSound : ToggleButton {

    #region UNITY_METHODS

    #endregion

    #region ABSTRACT_IMPLEMENTATION

    protected override void Action( bool isOn )
    {
        UserConfig.SetAmbiantSound( isOn );
        AmbiantSound.Instance.CheckAmbientState();
        BackgroundMusicManager.Instance.CheckAmbientState();
    }
    protected override bool GetStartingValue()
    {
        return UserConfig.AmbiantSound;
    }
    #endregion
}
