/*
 * Base class for text widgets that show a number from GetWidgetValue, which subclasses override,
 * formatted with ForcedFormat and followed by Suffix. When UpdateFrequently is set at start it
 * refreshes every UpdateFrequency seconds after a 0.05-second delay, and otherwise it fills the
 * text once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Widget : MonoBehaviour {

    public bool                 UpdateFrequently = false;

    public float                UpdateFrequency = 0.5f; // Twice per second

    public string               Suffix = string.Empty;
    public string               ForcedFormat = string.Empty;

    protected GameObject        m_SelfGameObject;

    protected Text              m_Text;

    void Awake()
    {
        m_SelfGameObject = gameObject;
        // Expects a Text component on the same object.
        m_Text = GetComponent<Text>();
    }

	// Use this for initialization
	void Start () {
        if( UpdateFrequently )
        {
            // InvokeRepeating finds the method by its name, so renaming UpdateValues would stop
            // the refresh without a compile error.
            InvokeRepeating(
                "UpdateValues",
                0.05f,
                UpdateFrequency
            );
        }
        else
        {
            UpdateValues();
        }
    }

    void OnEnable()
    {        
    }


    public virtual void UpdateValues()
    {
        // An empty ForcedFormat uses the default format, so 3.6 with Suffix "s" shows 3.6s, while
        // F0 shows 4s.
        m_Text.text = GetWidgetValue().ToString( ForcedFormat ) + Suffix;
    }

    public virtual float GetWidgetValue()
    {
        Debug.LogError("[Widget] You forgot to override this.");
        return -1.0f;
    }
}
