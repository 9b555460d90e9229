/*
 * Fills a fixed pool of swatch buttons from a color list. SetColors stores the unlock-key prefix,
 * the colors and the click callback, then PopulateUI configures one button per color. Each
 * button's lock state comes from UserCollection for the prefix plus its index, and leftover
 * buttons are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarouselColorPalette : MonoBehaviour {
	[Header("Link all available buttons")]
	public List<CarouselColorButton> colorButtons;

	private string uniqueIdPrefix; 

	[Header("Auto Generated list")]
	private List<Color> activeColors;

	public System.Action<int> clickColorAction;

	void Awake()
	{
		activeColors = new List<Color> ();
	}

	void Start()
	{
	}


	void Update()
	{

	}

	public void SetColors(string uniqueIdPrefix, List<Color> availableColors, System.Action<int> clickColorAction)
	{
		this.uniqueIdPrefix = uniqueIdPrefix;
		// The list is held by reference, so a later PopulateUI sees any edits the caller makes to
		// it.
		this.activeColors = availableColors;
		this.clickColorAction = clickColorAction;
		PopulateUI ();
	}

	public void PopulateUI()
	{
		int usedButtonsCount = activeColors.Count;

		// Colors beyond the button pool are dropped with a warning: 8 colors and 6 buttons
		// configure indices 0-5 only.
		if (colorButtons.Count < activeColors.Count) {
			Debug.LogWarning ("Not enough butons for colors ("+ colorButtons.Count + "/" + usedButtonsCount + ")");
			usedButtonsCount = colorButtons.Count;
		}

		for (int i = 0; i < usedButtonsCount; i++) {
			// The unlock key is the prefix with the index appended, for example prefix "hat_" and
			// index 3 give "hat_3".
			bool unlocked = UserCollection.Instance.IsItemUnlocked (uniqueIdPrefix + i);
			colorButtons [i].gameObject.SetActive (true);
			colorButtons[i].Config (activeColors[i], i, unlocked, clickColorAction);
		}

		// Hiding buttons past the used count keeps swatches from an earlier, longer palette from
		// staying visible.
		for (int i = usedButtonsCount; i < colorButtons.Count; i++) {
			colorButtons [i].gameObject.SetActive (false);
		}
	}

}
