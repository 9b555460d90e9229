/*
 * One palette swatch. Config stores its color, index, lock state and click callback, then ConfigUI
 * rewires the button. An unlocked swatch reports its index to the callback, a locked one only logs
 * a warning, and both display the color.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarouselColorButton : MonoBehaviour {
	public Button button;
	public Image image;
	public int index;
	public Color color;
	public bool unlocked;
	public System.Action<int> ClickColorAction;

	public void Awake()
	{
	}

	public void Config(Color color, int index, bool unlocked, System.Action<int> ClickColorAction)
	{
		this.color = color;
		this.index = index;
		this.unlocked = unlocked;
		this.ClickColorAction = ClickColorAction;
		ConfigUI();
	}

	/// <summary>
	/// Drops the listeners of the previous configuration before adding this one's.
	/// </summary>
	public void ConfigUI()
	{
		button.onClick.RemoveAllListeners ();
		if (unlocked) {
			// The lambda reads index and ClickColorAction from the fields at click time, so a
			// later Config changes what gets sent.
			button.onClick.AddListener (() => ClickColorAction(index));
			image.color = color;
		} else {
			button.onClick.AddListener (() => Debug.LogWarning("LOCKED COLOR"));
			image.color = color;
		}
	}
}
