/*
 * Shows a "+amount" text that fades from opaque white to transparent over three seconds and then
 * hides. A new reward cancels the running fade and restarts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrbRewardWidget : MonoBehaviour {

	private Text m_Text;

	public static OrbRewardWidget Instance;

	private float defLocalY;

	private int ltid = -1;
	void Awake()
	{
		m_Text = GetComponent<Text> ();
		Instance = this;
		defLocalY = transform.localPosition.y;

		m_Text.enabled = false;
	}

	public void DisplayOrbReward(int amount)
	{
		m_Text.text = "+" + amount.ToString();
		m_Text.enabled = true;
		
		m_Text.color = Color.white;

		if (ltid != -1)
			LeanTween.cancel (ltid);

		// The id is kept so that the next reward can cancel this tween, including its hide
		// callback.
		ltid = LeanTween.value (gameObject, updateColor, 1f, 0f, 3f).setOnComplete
			((object w) =>
			 {
				m_Text.enabled = false;
			 }).id;
	}

	private void updateColor(float a)
	{
		m_Text.color = new Color (1f,1f,1f,a);
	}

}
