/*
 * Text widget that shows the current session's total time, formatted by Toolbox and refreshed
 * every frame.
 */
using UnityEngine;

public class TimerWidget : MonoBehaviour {

    private UnityEngine.UI.Text m_Text;

    private void Awake() {
        m_Text = GetComponent<UnityEngine.UI.Text>();
    }

    private void Start() {
        // Hidden outside mission mode; once inactive, it stops updating.
        if (MapManager.Instance.MISSION_MODE == false) {
            gameObject.SetActive(false);
        }
    }

    public float GetWidgetValue() {
        return GameManager.Instance.CurrentSession.TotalTime;
    }

    public void UpdateValues() {
        m_Text.text = Toolbox.GetStringFromTime(GetWidgetValue());
    }

    void Update() {
        UpdateValues();
    }
}
