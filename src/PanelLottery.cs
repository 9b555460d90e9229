/*
 * Runs the lottery screen where the player pays ParchmentPrice for a parchment and receives a
 * reward. TryBuyParchment or ShowParchment sets isBuying, shrinks the buttons and starts the
 * parchment animation; TryBreakParchment forwards taps only during that state. GetReward uses a
 * pending forced reward if it has content, otherwise a random one, and OpenReward shows either a
 * costume or money. Money is paid one unit at a time by scheduled OrbFX calls. RewardHasBeenGiven
 * clears isBuying and brings back the back button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class PanelLottery : Panel {

	public static PanelLottery Instance;

	public PanelMoneyReward moneyPanel;
	public PanelCostumeReward costumePanel;

	public AudioClip BuySound;
	public GameObject BuyButtonGO;
	public GameObject BackButtonGO;
	public UnityEngine.UI.Text m_PriceText;

	Reward reward;
	public Reward ForceReward;

	float lastOrbFXTime;

	/// <summary>
	/// True from purchase until RewardHasBeenGiven; it blocks repeat buys and the back button.
	/// </summary>
	bool isBuying;

	void Awake () {
		Instance = this;

		m_PriceText.text = GameConstants.ParchmentPrice.ToString();
	}

	// Use this for initialization
	void Start () {
		HideReward();
	}
	
	public void GetReward() {

		// A forced reward counts only if it has an unlockable or nonzero money, and it is consumed
		// after one use.
		if(ForceReward == null || (ForceReward.unlockable == null && ForceReward.money == 0)) {
			reward = LotteryManager.Instance.GetRandomReward();
		} else {
			reward = ForceReward;
			ForceReward = null;
		}

		Debug.Log("Reward: " + reward.ToString());
		Debug.Log(" [Panel Lottery] Auto Open Reward");
		OpenReward(reward);
	}

	public void HideReward() {
		HideMoneyPanel();
		HideCostumePanel();
		ParchmentAnimation.Instance.HideParchment();
		// The buy button comes back only when no forced reward is waiting.
		if(ForceReward == null || (ForceReward.money == 0 && ForceReward.unlockable == null)) {
			LeanTween.scale(BuyButtonGO, Vector3.one, 0.25f);
		}
	}

	public void OpenReward(Reward reward) {

		if(reward.unlockable != null) {
			HideMoneyPanel();
			ShowCostumePanel();

			string uniqueId = reward.unlockable.unlockableUniqueId;

			// Colour rewards use ids of the form "<costume>_colorScheme_<n>"; the part before
			// "_colorScheme_" names the costume.
			if(uniqueId.Contains("colorScheme")) {
				string costumeType = uniqueId.Substring(0, uniqueId.IndexOf("_colorScheme_"));
				Debug.LogWarning("Costume Color : " + costumeType);
				costumePanel.ShowCostume(costumeType, uniqueId);
				SetCostumeName("New color for:\n" + costumeType);
			} else {
				string costumeType = uniqueId;
				costumePanel.ShowCostume(costumeType, uniqueId);
				SetCostumeName(costumeType);
			}

			// Both costume branches add the unlocked ID to the collection.
			UserCollection.Instance.AddItemToCollection(uniqueId);
		} else if(reward.money != 0) {
			HideCostumePanel();
			ShowMoneyPanel();
			SetMoneyAmount(reward.money);

			// Example: 10 money gives a 0.15 s interval, so OrbFX fires at 0.15, 0.30 and so on up
			// to 1.5 s, adding 1 each time.
			float intervalle = 1.5f / reward.money;

			OrbRewardWidget.Instance.DisplayOrbReward(reward.money);
			for (int i = 0; i < reward.money; i++) {
				Invoke("OrbFX", intervalle * (i+1));
			}
		} 
	}

	void OrbFX() {
		// Sound is limited to once per 0.3 s, but every call still adds one unit of money.
		if(Time.time > lastOrbFXTime + 0.3f) {
			SoundManager.Instance.Play(SoundManager.Instance.AddMoneySound);
			lastOrbFXTime = Time.time; 
		}	
		UserCollection.Instance.AddMoney(1);
	}

	public void ShowMoneyPanel() {
		moneyPanel.Show();
	}

	public void HideMoneyPanel() {
		moneyPanel.Hide();
	}

	public void SetMoneyAmount(int amount) {
		moneyPanel.SetMoneyAmount(amount);
	}

	public void ShowCostumePanel() {
		costumePanel.Show();
	}

	public void HideCostumePanel() {
		costumePanel.Hide();
	}

	public void SetCostumeName(string name) {
		costumePanel.SetCostumeName(name);
	}

	public void TryBuyParchment() {

		if(isBuying) {
			return;
		}

		// Without enough money, nothing is charged and the money widget shakes.
		if(UserCollection.Instance.CurrentMoney >= GameConstants.ParchmentPrice) {
			isBuying = true;

			SoundManager.Instance.Play(BuySound);
			
			LeanTween.scale(BuyButtonGO, Vector3.zero, 0.25f);
			LeanTween.scale(BackButtonGO, Vector3.zero, 0.25f);

			bool paymentSuccess = UserCollection.Instance.RemoveMoney(GameConstants.ParchmentPrice, "buy_parchment");
			if(paymentSuccess) {
				// Passes a random integer from 4 to 9 to the animation.
				ParchmentAnimation.Instance.ShowNewParchment(Random.Range(4,10));

				if (GoogleAnalyticsV3.instance != null) {
					GoogleAnalyticsV3.instance.LogEvent ("Orb Flow", "Bought Parchment", string.Empty, UserCollection.Instance.CurrentMoney);
				}

				Analytics.CustomEvent("Bought Parchment", new Dictionary<string, object>
				                      {
					{ "CurrentMoney", UserCollection.Instance.CurrentMoney }
				}
				);
			}
		} else {
			OverlayMoneyWidget.Instance.ShakeMoneyWidget();
		}
	}

	/// <summary>
	/// Grants a given reward without payment; it is stored as ForceReward for GetReward to use.
	/// </summary>
	public void ShowParchment(Reward r) {
		ForceReward = r;

		isBuying = true;
		SoundManager.Instance.Play(BuySound);

		// Running tweens are cancelled first so a pending grow tween cannot override the shrink.
		LeanTween.cancel(BuyButtonGO);
		LeanTween.scale(BuyButtonGO, Vector3.zero, 0.25f);

		LeanTween.cancel(BackButtonGO);
		LeanTween.scale(BackButtonGO, Vector3.zero, 0.25f);

		ParchmentAnimation.Instance.ShowNewParchment(Random.Range(4,10));
	}

	public void TryBreakParchment() {
		if(isBuying) {
			ParchmentAnimation.Instance.TryBreak();
		}
	}

	public void RewardHasBeenGiven() {
		// Lets the panel accept buys and the back button again.
		isBuying = false;
		LeanTween.scale(BackButtonGO, Vector3.one, 0.25f);
	}

	public void BackButton() {
		if(isBuying) {
			return;
		}
		UIGameplayController.Instance.ShowPreviousScreen();
	}
}
