using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 9 (the power-up pickup), 10, 11 and 12: power-ups, the power-up shop, the teleport shop and their offers,
/// in the endless run play/ builds. The start section holds a power-up spot on (-1, 4) and the teleport entrance
/// on (1, 4), beside the player's case (0, 3); the shop sections hold the shop entrance on (0, 5).
/// </summary>
public class ShopsTests : GameTest
{
	UIGameplayController UI { get { return UIGameplayController.Instance; } }

	/// <summary>
	/// A returning player with these PlayerPrefs (Money is moved into the collection at launch).
	/// </summary>
	void Prefs(params (string key, int value)[] prefs)
	{
		foreach (var p in prefs)
			PlayerPrefs.SetInt(p.key, p.value);
		ReturningPlayer();
	}

	/// <summary>
	/// Only World's plain sections are drawn (no dangers on the way up the middle column), and a shop as soon
	/// as the rule allows (the 7th section drawn). Set before Launch.
	/// </summary>
	static void PlainSectionsAndShops()
	{
		PlainSectionsOnly();
		GameConstants.ShopPercentage = 100;
	}

	void Play()
	{
		Launch();
		Do("wait 2", "click Play", "wait 1");
	}

	/// <summary>
	/// Straight up the middle column until the shop entrance opens the power-up shop.
	/// </summary>
	void WalkToTheShop()
	{
		for (int i = 0; i < 100 && UI.CurrentlyDisplayedScreen != UiScreenId.SPECIALOFFER_POWERUP; i++)
			Do("swipe up", "wait 0.4");
		Assert.True(UI.CurrentlyDisplayedScreen == UiScreenId.SPECIALOFFER_POWERUP, World.Player.CurrentGridCase + " " + UI.CurrentlyDisplayedScreen + Do("look"));
	}

	[Fact]
	public void WalkingOverAPowerUpSpotStoresItsPowerUp()
	{
		Prefs();
		PowerUpPlaceHolder.PercentageOfAppearance = 100; // every roll keeps its power-up
		Play();
		int pickups = 0;
		EventManager.Instance.Listen(EventType.PICKUP_POWERUP, e => pickups++);
		Do("swipe left", "wait 1", "swipe up", "wait 2");
		PowerUp stored = PowerUpManager.Instance.AvailablePowerUp;
		Assert.NotNull(stored);
		Assert.Equal(1, pickups);
		Assert.Equal(stored.Type.ToString(), Button_AvailablePowerUp.Instance.m_DisplayedPowerUpIcon.sprite.name);
	}

	[Theory]
	[InlineData(PowerUpType.PU_CAMO)]
	[InlineData(PowerUpType.PU_CLONE)]
	[InlineData(PowerUpType.PU_MAKE_IT_RAIN)]
	[InlineData(PowerUpType.PU_POW)]
	[InlineData(PowerUpType.PU_SPEED)]
	public void TheButtonUsesTheStoredPowerUp(PowerUpType type)
	{
		Prefs();
		Launch();
		while (Object.FindObjectOfType<PowerUpPlaceHolder>() == null)
			Host.Frame();
		PowerUpPlaceHolder spot = Object.FindObjectOfType<PowerUpPlaceHolder>();
		spot.ForcePowerUpType = true; // the designer's setting of a spot, before it starts
		spot.TypeForced = type;
		Do("wait 2", "click Play", "wait 1", "swipe left", "wait 1", "swipe up", "wait 2");
		int uses = 0, radius = 0, orbs = Object.FindObjectsOfType<Pickable>().Length;
		EventManager.Instance.Listen(EventType.USE_POWER_UP, e => uses++);
		Bomb.OnDetonation += (x, y, z, r) => radius = r;

		string log = Do("click Button_PowerUp", "wait 1", "look");
		Assert.Equal(1, uses);
		Assert.Null(PowerUpManager.Instance.AvailablePowerUp);
		PlayerControl player = World.Player;
		switch (type)
		{
		case PowerUpType.PU_CAMO:
			Assert.True(player.m_EnemyCostumeGO.activeSelf);
			Assert.Contains("Power Up Timer: 11 moves", log);
			break;
		case PowerUpType.PU_CLONE:
			Assert.IsType<PlayerClone>(PlayerControl.Instance);
			Do("swipe up", "wait 13");
			Assert.Same(player, PlayerControl.Instance);
			Assert.Equal(6, (int)player.CurrentGridCase.z); // back where the clone went: its log
			break;
		case PowerUpType.PU_MAKE_IT_RAIN:
			Assert.True(Object.FindObjectsOfType<Pickable>().Length > orbs);
			break;
		case PowerUpType.PU_POW:
			Assert.Equal(20, radius);
			break;
		case PowerUpType.PU_SPEED:
			Assert.Equal(0.5f, player.PowerUpMultiplier);
			break;
		}
	}

	[Fact]
	public void TheShopShowsItsOfferAndSellsAPowerUp()
	{
		Prefs(("Money", 1000));
		PlainSectionsAndShops();
		GameConstants.PowerUpFreeWithAdPercentage = 0; // the offer is paid
		Play();
		int bought = 0;
		EventManager.Instance.Listen(EventType.BUY_POWER_UP, e => bought++);
		WalkToTheShop();
		Button_BuyPowerUp offered = Button_SpecialOfferPowerUp.Instance.PowerUpsToBuy[Button_SpecialOfferPowerUp.OfferPowerUpType];
		Assert.Contains("Power Up Offer Price: " + offered.Price / 2 + "\n", Do("look"));

		Do("click Button_BuyPow", "wait 1");
		Assert.Equal(800, UserCollection.Instance.CurrentMoney);
		Assert.IsType<PU_Pow>(PowerUpManager.Instance.AvailablePowerUp);
		Assert.Equal(1, bought);
		Assert.Equal(UiScreenId.IN_GAME, UI.CurrentlyDisplayedScreen);
	}

	[Fact]
	public void TheOfferIsFreeAfterAnAd()
	{
		Prefs();
		PlainSectionsAndShops();
		GameConstants.PowerUpFreeWithAdPercentage = 100; // the offer is free with an ad
		Play();
		WalkToTheShop();
		Assert.Contains("Power Up Offer Price: 0\n", Do("look"));

		Assert.Contains("Advertisement: Show rewardedVideo -> Finished", Do("click Button_PowerUpOffer", "wait 1"));
		Assert.Equal((PowerUpType)Button_SpecialOfferPowerUp.OfferPowerUpType, PowerUpManager.Instance.AvailablePowerUp.Type);
		Assert.Equal(0, UserCollection.Instance.CurrentMoney);
		Assert.Equal(UiScreenId.IN_GAME, UI.CurrentlyDisplayedScreen); // back from the offer's screen
	}

	[Fact]
	public void TheTeleportShopMovesThePlayerToTheHardStart()
	{
		Prefs(("Reached_Medium", 1), ("Reached_Hard", 1), ("Money", 1000));
		GameConstants.TeleportFreeWithAdPercentage = 0; // the offer is paid
		Play();
		int teleports = 0;
		EventManager.Instance.Listen(EventType.TELEPORT, e => teleports++);
		Do("swipe right", "wait 1", "swipe up", "wait 1");
		Button_BuyTeleport offered = Button_SpecialOfferTeleport.Instance.PowerUpsToBuy[Button_SpecialOfferTeleport.OfferPowerUpType];
		Assert.Contains("Teleport Offer Price: " + offered.Price / 2 + "\n", Do("look"));

		string log = Do("click Button_TeleportHard", "wait 1.5", "look");
		Assert.Equal(TeleportEndPoint.InstanceHARD.CurrentGridCase, World.Player.CurrentGridCase);
		Assert.Contains("Score: " + (GameConstants.SectionCountEASY + GameConstants.SectionCountMEDIUM) * 10 + "\n", log);
		Assert.Equal(1000 - Shops.HardPrice, UserCollection.Instance.CurrentMoney);
		Assert.Equal(1, teleports);
		Assert.Equal(UiScreenId.IN_GAME, UI.CurrentlyDisplayedScreen);
	}

	[Fact]
	public void HardIsLockedUntilThePlayerReachesIt()
	{
		Prefs(("Reached_Medium", 1), ("Money", 1000));
		GameConstants.SectionCountMEDIUM = 1; // the HARD start right after the MEDIUM one
		GameConstants.ShopPercentage = 0;
		Play();
		Do("swipe right", "wait 1", "swipe up", "wait 1");
		Assert.Contains("Hard Locked: LOCKED\n", Do("click Button_TeleportHard", "wait 1", "look"));
		Assert.Equal(UiScreenId.SPECIALOFFER_TELEPORT, UI.CurrentlyDisplayedScreen);
		Assert.Equal(1000, UserCollection.Instance.CurrentMoney);

		Do("click Button_TeleportMedium", "wait 1.5");
		for (int i = 0; i < 15 && PlayerPrefs.GetInt("Reached_Hard", 0) == 0; i++)
			Do("swipe up", "wait 0.4");
		Assert.Equal(1, PlayerPrefs.GetInt("Reached_Hard", 0));
	}

	[Fact]
	public void TooLittleMoneyShakesTheMoneyWidgetThenOffersOrbs()
	{
		Prefs(("Reached_Medium", 1));
		Play();
		Do("swipe right", "wait 1", "swipe up", "wait 1", "click Button_TeleportMedium", "wait 1");
		Assert.Equal(UiScreenId.BUY_ORBS, UI.CurrentlyDisplayedScreen);
		Assert.Equal(4, (int)World.Player.CurrentGridCase.z);
	}
}
