/*
 * Shows a won costume in a preview and lets the player equip it. ShowCostume picks the preview
 * entry whose linked costume matches the given id, swaps the visible preview object and tints it
 * with the requested color scheme. EquipUnlockedCostume then puts that same linked costume on the
 * player, records it, and returns to an earlier screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelCostumeReward : MonoBehaviour {
	private GameObject myGameObject;
	public Text costumeNameText;
	public List<CarouselCharacterCostume> costumes;
	public GameObject currentDisplayedCostumeGO;
	private CarouselCharacterCostume currentDisplayedCostume;
	private CharacterColor currentDisplayedCharacterColor;

	private void Awake() {
		myGameObject = gameObject;
	}

	public void Show() {
		myGameObject.SetActive(true);
	}

	public void Hide() {
		myGameObject.SetActive(false);
	}

	public void SetCostumeName(string name) {
		costumeNameText.text = name;
	}

	public void ShowCostume(string costumeUID, string colorSchemeId) {

		// If no entry matches, currentDisplayedCostume keeps its previous value, so the last shown
		// costume is displayed again.
		foreach(CarouselCharacterCostume each in costumes) {
			if (each.linkedCostume.ItemRealId == costumeUID) {
				currentDisplayedCostume = each;
				break;
			}
		}

		if(currentDisplayedCostumeGO != null)
		{
			currentDisplayedCostumeGO.SetActive(false);
		}

		currentDisplayedCostume.gameObject.SetActive(true);

		currentDisplayedCostumeGO = currentDisplayedCostume.uiCostume.gameObject;
		currentDisplayedCostumeGO.SetActive(true);

		//Find the selected color scheme
		currentDisplayedCharacterColor = null;
		foreach(CharacterColor each in currentDisplayedCostume.characterColors)
		{
			if(each.ItemRealId == colorSchemeId)
			{
				currentDisplayedCharacterColor = each;
				break;
			}
		}

		// An unknown color scheme id leaves the preview's materials untouched.
		if(currentDisplayedCharacterColor != null)
		{
			currentDisplayedCostume.uiCostume.ApplyMaterialToBodyRenderers(currentDisplayedCharacterColor.material);
		}
	}

	public void EquipUnlockedCostume() {
		// Smoke appears at the player's position raised by half a tile height.
		FXManager.Instance.PlaySmoleParticles(PlayerControl.Instance.transform.position + new UnityEngine.Vector3(0,GridElement.CaseScale.y/2,0));
		PlayerControl.Instance.m_Costume.gameObject.SetActive(false);
		PlayerControl.Instance.m_Costume = currentDisplayedCostume.linkedCostume;
		PlayerControl.Instance.m_Costume.gameObject.SetActive(true);
		// The unique id, not the real id sent to analytics, is what gets saved as the last
		// costume.
		PlayerPrefs.SetString("lastCostumeUsedId", currentDisplayedCostume.linkedCostume.ItemUniqueId);

		if(GoogleAnalyticsV3.instance != null)
		{
			GoogleAnalyticsV3.instance.LogEvent("Costume", "Equip Costume", currentDisplayedCostume.linkedCostume.ItemRealId, 1);
		}
		UnityEngine.Analytics.Analytics.CustomEvent("Equip Costume", new Dictionary<string, object>
		{
			{"CostumeID", currentDisplayedCostume.linkedCostume.ItemRealId},
			{"CurrentMoney", UserCollection.Instance.CurrentMoney}
		});

		// Coming through the character select screen returns two screens back, otherwise one.
		if(UIGameplayController.Instance.LastDisplayedScreens.Contains(UiScreenId.CHARACTER_SELECT))
		{
			UIGameplayController.Instance.ShowPreviousScreen(2);
		}
		else
		{
			UIGameplayController.Instance.ShowPreviousScreen();
		}
	}
}
