/*
 * Base class for on/off buttons whose subclasses supply the stored starting value and the action
 * to run on change. At start it reads that value and tints the first child Image, using its
 * original color for on and grey for off. Each click flips IsOn, runs the action with the new
 * value, and then updates the tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour {
    
    #region VARIABLES
    protected Image             m_Icon;
    protected Text              m_Text;

    public string               TextON;
    public string               TextOFF;

    Color                       OnColor;
    #endregion

    #region ACCESSORS
    public bool IsOn = true;
    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        m_Icon = GetComponentInChildren<Image>();
        // The icon's color at wake becomes the on color, so the Image must show its on look in the
        // scene.
        OnColor = m_Icon.color;
    }

    void Start()
    {        
        IsOn = GetStartingValue();

        DisplayState( GetStartingValue() );
    }
    
    void Update()
    {
        
    }
    #endregion

    #region UTILITY_METHODS
    protected void DisplayState( bool isOn )
    {
        if( isOn )
        {
            m_Icon.color = OnColor;
        }
        else {
            m_Icon.color = Color.grey;
        }
    }
    #endregion

    #region UI_CALLBACKS

    public void OnClick()
    {
        IsOn = !IsOn;

        Action( IsOn );

        DisplayState( IsOn );
    }
    #endregion

    #region ABSTRACT_INTERFACE

    /// <summary>
    /// The base version keeps the IsOn value set in the inspector, which defaults to true.
    /// </summary>
    protected virtual bool GetStartingValue()
    {
        Debug.LogWarning("[ToggleButton] Make sure to override the Action function");
        return IsOn;
    }

    protected virtual void Action( bool isOn )
    {
        Debug.LogWarning("[ToggleButton] Make sure to override the Action function");
    }
    #endregion
}
