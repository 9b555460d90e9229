/*
 * Drives the game through text commands sent with Do (click, type, wait, look, quit) and checks
 * the look output, UserCollection, PlayerPrefs and PlayerControl afterwards. Each test begins with
 * Start, which can seed the saved collection file before the game launches. Some tests then call
 * Relaunch to quit and launch again, so their later asserts check state that survives a new
 * launch. The tests cover money, the move of an old PlayerPrefs balance, locked costumes and
 * colours, promo codes, the lottery, and store purchases that are declined or come with a bad
 * receipt.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Jobs 18-22: the collection and money, the character select, promo codes, the lottery and the orb store,
/// reached from the endless mode's main menu.
/// </summary>
public class CollectionTests : GameTest
{
	/// <summary>
	/// A launch past the tutorial, with a saved collection when json is given (usrcllctn.json).
	/// </summary>
	void Start(string json = null)
	{
		// The collection file is written before Launch so that the game finds it at startup. With
		// null json no file is written here.
		ReturningPlayer();
		if (json != null)
			File.WriteAllText(Path.Combine(DataPath, "usrcllctn.json"), json);
		Launch();
		Do("wait 1");
	}

	/// <summary>
	/// Quits before Restart and Launch and waits the same one second as Start, so every assert
	/// after it is checked on a fresh launch.
	/// </summary>
	void Relaunch()
	{
		Do("quit");
		Restart();
		Launch();
		Do("wait 1");
	}

	[Fact]
	public void MoneyAndItemsPersistAndTheWidgetFollows()
	{
		Start("{\"CurrentMoney\":600}");
		Assert.Contains("Money: 600\n", Do("look"));
		// shino is unlocked even though the seeded collection lists no items.
		Assert.True(UserCollection.Instance.IsItemUnlocked("shino"));
		// One parchment costs 500: 600 drops to 100. This matches the lottery test, where 1000
		// drops to 500, and the 499 test, where the purchase is refused.
		Assert.Contains("Money: 100\n", Do("click Button_Lottery", "wait 1", "click Button_BuyParchment", "wait 1", "look"));
		Relaunch();
		Assert.Contains("Money: 100\n", Do("look"));
		Assert.True(UserCollection.Instance.IsItemUnlocked("shino"));
	}

	[Fact]
	public void OldMoneyIsMigratedOnce()
	{
		PlayerPrefs.SetInt("Money", 700);
		Start();
		Assert.Contains("Money: 700\n", Do("look"));
		Assert.Equal(700, PlayerPrefs.GetInt("backup_Money"));
		Relaunch();
		// After a second launch the balance is still 700, not 1400, and the old key is gone, so
		// the move from PlayerPrefs ran only once.
		Assert.Contains("Money: 700\n", Do("look"));
		Assert.False(PlayerPrefs.HasKey("Money"));
	}

	[Fact]
	public void CharacterSelectEquipsUnlockedAndAsksTheStoreForLocked()
	{
		Start("{\"m_Items\":[{\"UniqueId\":\"hood\",\"Quantity\":1},{\"UniqueId\":\"hood_colorScheme_2\",\"Quantity\":1}]}");
		// Locked swatches refuse: a scheme of a held costume, and one last shown unlocked for another costume.
		string output = Do("click Button_Characters", "wait 1", "click Costume hood", "click Button_Color1", "click Costume 8_bit_ninja", "click Button_Color2");
		// Split gives one more piece than there are matches, so two refusals give 3 pieces and 3 -
		// 1 = 2.
		Assert.Equal(2, output.Split("LOCKED COLOR").Length - 1);
		// The refused swatches saved no costume and changed nothing, so shino is still worn.
		Assert.False(PlayerPrefs.HasKey("lastCostumeUsedId"));
		Assert.Equal("shino", PlayerControl.Instance.m_Costume.ItemUniqueId);
		output = Do("look", "click Button_CostumeAction", "wait 1");
		Assert.Contains("Costume Action: $0.99\n", output);
		Assert.Contains("UnityPurchasing: purchase of 8_bit_ninja declined", output);
		Assert.False(UserCollection.Instance.IsItemUnlocked("8_bit_ninja"));
		// hood is held along with one of its schemes, so the action reads EQUIP. Equipping returns
		// to screen 0 with a blue scarf (0, 0, 1), and the choice is still worn after the
		// relaunch.
		output = Do("click Costume hood", "look", "click Button_Color2", "click Button_CostumeAction", "wait 1", "look");
		Assert.Contains("Costume Action: EQUIP\n", output);
		Assert.Contains("screen: 0\n", output);
		Assert.Equal("hood", PlayerControl.Instance.m_Costume.ItemUniqueId);
		Assert.Equal(new Color(0f, 0f, 1f), PlayerControl.Instance.m_Costume.m_ScarfColor);
		Relaunch();
		Assert.Equal("hood", PlayerControl.Instance.m_Costume.ItemUniqueId);
		Assert.True(PlayerControl.Instance.m_Costume.gameObject.activeSelf);
	}

	[Fact]
	public void CodesAreRefusedLocallyOrByTheServerAndTheFieldRecovers()
	{
		Start("{\"m_UsedCodes\":[\"USED1\"]}");
		// The typed code is lower case, yet it is refused before any server check because it
		// matches the stored USED1.
		Do("click Button_Characters", "wait 1", "type CodeField used1");
		UnityEngine.UI.InputField field = PanelCharacterSelect.Instance.m_UseACodeField;
		Assert.Equal("Error", field.text);
		Do("wait 1");
		Assert.Equal("Use a Code", field.text);
		string output = Do("type CodeField newcode", "wait 0.1");
		// The locally refused code must not reach the server, while the new code goes out
		// upper-cased and the server refuses it.
		Assert.DoesNotContain("ValidateToken USED1", output);
		Assert.Contains("Token Error message : Code NEWCODE refused", output);
		Assert.Equal("Error", field.text);
		Do("wait 1");
		// After the error is shown the field can be used again, and the refused code is not
		// recorded as used.
		Assert.True(field.interactable);
		Assert.False(UserCollection.Instance.HasCodeBeenUsed("newcode"));
	}

	[Fact]
	public void LotteryRewardIsGrantedOnceAndShown()
	{
		Start("{\"CurrentMoney\":1000}");
		Do("click Button_Characters", "wait 1", "click Button_BackFromCharacters", "click DEBUG Retry", "wait 2"); // the character panel opened, then its scene reloaded
		Do("click Button_Lottery", "wait 1");
		Assert.Equal(Color.white, GameObject.Find("Button_BuyParchment").GetComponent<UnityEngine.UI.Image>().color); // 1000 is enough
		Do("click Button_BuyParchment", "wait 1");
		for (int i = 0; i < 12; i++)
			Do("click Parchment", "wait 0.2");
		string output = Do("wait 2", "look");
		Assert.DoesNotContain("Error:", output);
		Assert.Contains("Money: 500\n", output);
		string[] prizes = { "shino_colorScheme_1", "shino_colorScheme_2", "hood" };
		// Exactly one of the three prizes must be unlocked, and the reward text depends on which
		// one. The \\n in the source is a literal backslash-n in the look output.
		string won = System.Array.Find(prizes, UserCollection.Instance.IsItemUnlocked);
		Assert.Single(prizes, UserCollection.Instance.IsItemUnlocked);
		Assert.Contains(won == "hood" ? "Reward Name: hood\n" : "Reward Name: New color for:\\nshino\n", output);
		// The private static event is read by reflection. Each listener's target is cast to a
		// Unity object and tested with its bool conversion, so a handler left behind by the panel
		// from before the scene reload fails the check.
		System.Delegate update = (System.Delegate)typeof(UserCollection).GetField("OnCollectionUpdate", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.True(update == null || System.Array.TrueForAll(update.GetInvocationList(), d => (Object)d.Target)); // no destroyed panel listens
		Do("click Button_EquipReward");
		Assert.True(PlayerControl.Instance.m_Costume.IsUnlocked); // a colour reward wears only a costume held
		// A second parchment takes the remaining 500, bringing the balance to 0.
		Assert.Contains("Money: 0\n", Do("click Button_Lottery", "wait 1", "click Button_BuyParchment", "wait 1", "look")); // a second parchment
		Relaunch();
		Assert.Contains("Money: 0\n", Do("look"));
		Assert.Single(prizes, UserCollection.Instance.IsItemUnlocked);
	}

	[Fact]
	public void TooLittleMoneyShakesTheWidgetAndOpensTheOrbStore()
	{
		Start("{\"CurrentMoney\":499}");
		string output = Do("click Button_Lottery", "wait 1", "click Button_BuyParchment", "wait 1", "look");
		// A balance one short of the 500 price opens screen 11, the orb store, and spends nothing.
		Assert.Contains("screen: 11\n", output);
		Assert.Contains("Money: 499\n", output);
	}

	[Fact]
	public void OrbStoreShowsPricesAndTheStoreDeclines()
	{
		Start("{\"CurrentMoney\":10}");
		string output = Do("click Button_BuyOrbs", "wait 1", "look", "click Button_Buy_orb_smallpack", "click Button_RestorePurchases", "wait 1", "look");
		Assert.Contains("Pack 0 Orbs: +1000\n", output);
		Assert.Contains("Pack 0 Price: $0.99\n", output);
		Assert.Contains("UnityPurchasing: purchase of orb_smallpack declined", output);
		// The restore-purchases button is not active on this platform, so clicking it gives an
		// error.
		Assert.Contains("error: no active button named Button_RestorePurchases", output);
		Assert.Equal(10, UserCollection.Instance.CurrentMoney);
	}

	[Fact]
	public void PaidPurchaseWithoutAValidReceiptGrantsNothing()
	{
		Start("{\"CurrentMoney\":10}");
		// The purchase is marked paid in the store, but its receipt is rejected, so the balance
		// stays at 10.
		StandardPurchasingModule.TestMarkPaid("orb_giantpack");
		string output = Do("click Button_BuyOrbs", "wait 1", "click Button_Buy_orb_giantpack", "wait 1");
		Assert.Contains("Invalid receipt, not unlocking content", output);
		Assert.Equal(10, UserCollection.Instance.CurrentMoney);
	}
}
