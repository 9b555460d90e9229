/*
 * Stores the player's settings in PlayerPrefs as integers, 1 for on and 0 for off, read through
 * static properties and written by static setters. Every read goes to PlayerPrefs, so a setter's
 * change shows up in the next read with no cached copy. Sound effects, ambient sound and vibration
 * count as on until set, while Facebook auto-connect and notifications count as off.
 */
using UnityEngine;

public class UserConfig : MonoBehaviour {

    /// <summary>
    /// These strings name the PlayerPrefs entries, and renaming one leaves saved values under the
    /// old key, so that setting falls back to its default.
    /// </summary>
    const string Key_SoundFX = "UserConfig_SoundFX";
    const string Key_AmbiantSound = "UserConfig_AmbiantSound";
    const string Key_AutoConnectFacebook = "UserConfig_AutoConnectFacebook";
    const string Key_Vibration = "UserConfig_Vibration";
    const string Key_Notifications = "UserConfig_Notifications";
   
	public static bool SoundFX
    {
        get
        {
            // Only a stored 1 reads as on, and any other value, such as 2, reads as off.
            if( PlayerPrefs.GetInt( Key_SoundFX, 1 ) == 1 )
                return true;
            return false;
        }
    }
    public static bool AmbiantSound
    {
        get
        {
            if( PlayerPrefs.GetInt( Key_AmbiantSound, 1 ) == 1 )
                return true;
            return false;
        }
    }
    public static bool AutoConnectFacebook
    {
        get
        {
            if( PlayerPrefs.GetInt( Key_AutoConnectFacebook, 0 ) == 1 )
                return true;
            return false;
        }
    }

    public static bool Vibration
    {
        get
        {
            if( PlayerPrefs.GetInt( Key_Vibration, 1 ) == 1 )
                return true;
            return false;
        }
    }

    public static bool Notifications
    {
        get
        {
            if( PlayerPrefs.GetInt( Key_Notifications, 0 ) == 1 )
                return true;
            return false;
        }
    }

    public static void SetSoundFX( bool isON )
    {
        if( isON )
            PlayerPrefs.SetInt( Key_SoundFX, 1 );
        else
            PlayerPrefs.SetInt( Key_SoundFX, 0 );
    }
    public static void SetAmbiantSound( bool isON )
    {
        if( isON )
            PlayerPrefs.SetInt( Key_AmbiantSound, 1 );
        else
            PlayerPrefs.SetInt( Key_AmbiantSound, 0 );
    }
    /// <summary>
    /// Writes the key that AutoConnectFacebook reads, despite the different name.
    /// </summary>
    public static void SetFacebookAutoLogin( bool isON )
    {
        if( isON )
            PlayerPrefs.SetInt( Key_AutoConnectFacebook, 1 );
        else
            PlayerPrefs.SetInt( Key_AutoConnectFacebook, 0 );
    }
    public static void SetVibration( bool isON )
    {
        if( isON )
            PlayerPrefs.SetInt( Key_Vibration, 1 );
        else
            PlayerPrefs.SetInt( Key_Vibration, 0 );
    }
    public static void SetNotification( bool isON )
    {
        if( isON )
            PlayerPrefs.SetInt( Key_Notifications, 1 );
        else
            PlayerPrefs.SetInt( Key_Notifications, 0 );
    }
}
