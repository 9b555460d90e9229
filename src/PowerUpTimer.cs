using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD text counting down the running power-up, in seconds or in moves; hidden at zero.
/// </summary>
public class PowerUpTimer : MonoBehaviour {

	public static PowerUpTimer Instance;

	private Text m_Text;

	void Awake()
	{
		Instance = this;
		m_Text = GetComponent<Text>();
		m_Text.enabled = false;
	}

	public void DisplayTime(int time)
	{
		DisplayTime(time, false);
	}

	/// <summary>
	/// With movements, time counts the moves left instead of seconds. Zero or less hides the text.
	/// </summary>
	public void DisplayTime(int time, bool movements)
	{
		if (time <= 0)
		{
			m_Text.enabled = false;
			return;
		}

		m_Text.enabled = true;
		m_Text.text = time.ToString() + (movements ? " moves" : " s");
	}
}
