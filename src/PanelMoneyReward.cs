/*
 * Shows or hides its own GameObject and displays a whole-number amount; Awake must run before Show
 * or Hide.
 */
using UnityEngine;

public class PanelMoneyReward : MonoBehaviour {
	
	GameObject myGameObject;

	public UnityEngine.UI.Text amountText;

	void Awake () {
		myGameObject = gameObject;
	}

	public void Show() {
		myGameObject.SetActive(true);
	}

	public void Hide() {
		myGameObject.SetActive(false);
	}

	public void SetMoneyAmount(int amount) {
		amountText.text = amount.ToString();
	}
}
