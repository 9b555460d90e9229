using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One palette swatch; unlocked swatches report their index on click, locked ones only log a
/// warning.
/// </summary>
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
	/// Adds a listener each time it runs and never removes the old ones, so reconfiguring stacks up
	/// click handlers.
	/// </summary>
	public void ConfigUI()
	{
		if (unlocked) {
			button.onClick.AddListener (() => ClickColorAction(index));
			image.color = color;
		} else {
			button.onClick.AddListener (() => Debug.LogWarning("LOCKED COLOR"));
			image.color = color;
		}
	}
}
