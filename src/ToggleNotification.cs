/*
 * On/off button for notifications that starts from the stored setting and saves each new value to
 * UserConfig.
 */
using UnityEngine;

public class ToggleNotification : ToggleButton {

    #region UNITY_METHODS

    #endregion

    #region ABSTRACT_IMPLEMENTATION

    protected override void Action( bool isOn )
    {
        UserConfig.SetNotification( isOn );
    }
    protected override bool GetStartingValue()
    {
        return UserConfig.Notifications;
    }
    #endregion
}
