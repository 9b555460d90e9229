using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power-ups and shops: a power-up spot and the teleport entrance on the start section, the shop
/// entrance in the shop sections, the teleport end points in the transitions, the "PLAYER CLONE" and "Ninja Log"
/// prefabs; the power-up manager, the HUD's power-up button and timer, the power-up shop (8) and the teleport shop (13).
/// </summary>
public static class Shops
{
	static readonly string[] Names = { "Camo", "Clone", "OrbRain", "Pow", "Speed" };
	static readonly int[] Prices = { 100, 150, 100, 200, 100 };
	public const int MediumPrice = 300, HardPrice = 600;

	public static void RegisterPrefabs()
	{
		foreach (MapSection shop in new[] { World.Collection.ShopEASY, World.Collection.ShopMEDIUM, World.Collection.ShopHARD, World.Collection.ShopEXTREME })
			Host.Asset(() => World.On(shop, Trigger<ShopEntrancePlaceHolder>("Shop Entrance").gameObject, 0, 5));

		// The start of MEDIUM and of HARD: where a teleport lands, a row across the section.
		Host.Asset(() => World.On(World.Collection.TransitionEASYtoMEDIUM, EndPoint(SectionType.MEDIUM), 0, 1));
		Host.Asset(() => World.On(World.Collection.TransitionMEDIUMtoHARD, EndPoint(SectionType.HARD), 0, 1));

		Host.RegisterPrefab("PLAYER CLONE", Host.Asset(Clone));
		Host.RegisterPrefab("Ninja Log", Host.Asset(() => new GameObject("Ninja Log")));
	}

	static T Trigger<T>(string name) where T : Component
	{
		T t = Kit.Add<T>(name, null);
		t.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		return t;
	}

	static GameObject Spot()
	{
		PowerUpPlaceHolder spot = Trigger<PowerUpPlaceHolder>("Power Up Spot");
		spot.PickUpParticles = Kit.Add<ParticleSystem>("Pick Up Particles", spot.transform);
		spot.PickUpSound = Kit.Clip();
		return spot.gameObject;
	}

	/// <summary>
	/// The entrance shows itself only once MEDIUM has been reached: the placeholder switches its parent.
	/// </summary>
	static GameObject TeleportEntrance()
	{
		GameObject entrance = new GameObject("Teleport Entrance");
		Trigger<TeleportEntrancePlaceHolder>("Teleport Trigger").transform.SetParent(entrance.transform, false);
		return entrance;
	}

	static GameObject EndPoint(SectionType difficulty)
	{
		TeleportEndPoint end = Trigger<TeleportEndPoint>("Teleport End Point " + difficulty);
		end.DifficultyEndPoint = difficulty;
		end.GetComponent<BoxCollider>().size = new Vector3(MapSection.AmplitudeX * GridElement.CaseScale.x, 4, 4);
		return end.gameObject;
	}

	/// <summary>
	/// The decoy the clone power-up sends one case ahead: a player body and the effects its moves play.
	/// </summary>
	static GameObject Clone()
	{
		GameObject go = new GameObject("PLAYER CLONE");
		World.Body(go.AddComponent<PlayerClone>());
		return go;
	}

	public static void Build()
	{
		UIGameplayController ui = GameplayScene.UI;
		Kit.Add<PowerUpManager>("Power Up Manager", null);

		// On the start section, beside the player's case (0, 3): a power-up spot up-left, the teleport entrance up-right.
		World.On(World.Start, Spot(), -1, 4);
		World.On(World.Start, TeleportEntrance(), 1, 4);

		// The HUD: the stored power-up's button (its icon) and the countdown of the running one, over the player.
		Transform hud = ui.Screens[UiScreenId.IN_GAME].transform;
		RectTransform area = Kit.Add<RectTransform>("Power Up Area", hud);
		Text timer = Kit.Text("Power Up Timer", area);
		timer.gameObject.AddComponent<PowerUpTimer>();
		UIFollowGameObject follow = timer.gameObject.AddComponent<UIFollowGameObject>();
		follow.PanelRect = area;
		follow.TransformToFollow = World.Player.transform;
		follow.FollowGameObject = true;
		Button button = Kit.Button("Button_PowerUp", hud, null);
		button.gameObject.AddComponent<RectTransform>();
		Button_AvailablePowerUp available = button.gameObject.AddComponent<Button_AvailablePowerUp>();
		button.onClick.AddListener(available.Action);
		available.PowerUpIcons = Icons();
		available.m_DisplayedPowerUpIcon = Kit.Add<Image>("Power Up Icon", button.transform);
		available.ShakeSound = Kit.Clip();
		available.PowerUpSound = Kit.Clip();

		// The power-up shop: a buy button a type, the special offer, the way out.
		PanelPowerUpShop shop = Kit.Screen<PanelPowerUpShop>(ui, UiScreenId.SPECIALOFFER_POWERUP, "Panel Power Up Shop");
		shop.ShowMoneyWidget = true;
		List<Button_BuyPowerUp> buys = new List<Button_BuyPowerUp>();
		for (int i = 0; i < Names.Length; i++)
		{
			Button_BuyPowerUp buy = Kit.Button("Button_Buy" + Names[i], shop.transform, null).gameObject.AddComponent<Button_BuyPowerUp>();
			buy.GetComponent<Button>().onClick.AddListener(buy.TryBuyPowerUp);
			buy.puType = (PowerUpType)i;
			buy.Price = Prices[i];
			buy.m_PriceText = Kit.Text(Names[i] + " Price", buy.transform);
			buys.Add(buy);
		}
		Button_SpecialOfferPowerUp offer = Kit.Button("Button_PowerUpOffer", shop.transform, null).gameObject.AddComponent<Button_SpecialOfferPowerUp>();
		offer.GetComponent<Button>().onClick.AddListener(offer.TryUseOffer);
		offer.PowerUpIcons = Icons();
		offer.PowerUpsToBuy = buys;
		Offer("Power Up", offer.transform, out offer.m_PowerUpIcon, out offer.AdGO, out offer.RebateGO, out offer.PriceText);
		Kit.Button("Button_LeaveShop", shop.transform, ui.ShowPreviousScreen);

		// The teleport shop: to MEDIUM, to HARD (locked until reached), the special offer, the way out.
		PanelTeleportShop teleports = Kit.Screen<PanelTeleportShop>(ui, UiScreenId.SPECIALOFFER_TELEPORT, "Panel Teleport Shop");
		teleports.ShowMoneyWidget = true;
		Button_SpecialOfferTeleport teleportOffer = Kit.Button("Button_TeleportOffer", teleports.transform, null).gameObject.AddComponent<Button_SpecialOfferTeleport>();
		teleportOffer.GetComponent<Button>().onClick.AddListener(teleportOffer.TryUseOffer);
		teleportOffer.PowerUpsToBuy.Add(Teleport("Medium", SectionType.MEDIUM, MediumPrice, teleports.transform));
		teleportOffer.PowerUpsToBuy.Add(Teleport("Hard", SectionType.HARD, HardPrice, teleports.transform));
		teleportOffer.PowerUpIcons = new List<Sprite> { new Sprite { name = "MEDIUM" }, new Sprite { name = "HARD" } };
		Offer("Teleport", teleportOffer.transform, out teleportOffer.m_PowerUpIcon, out teleportOffer.AdGO, out teleportOffer.RebateGO, out teleportOffer.PriceText);
		Kit.Button("Button_LeaveTeleportShop", teleports.transform, ui.ShowPreviousScreen);
	}

	/// <summary>
	/// One icon a power-up type, in the order of the type's value.
	/// </summary>
	static List<Sprite> Icons()
	{
		List<Sprite> icons = new List<Sprite>();
		for (int i = 0; i < Names.Length; i++)
			icons.Add(new Sprite { name = ((PowerUpType)i).ToString() });
		return icons;
	}

	/// <summary>
	/// What an offer shows: the icon, "free with an ad" or "half price", the price.
	/// </summary>
	static void Offer(string name, Transform parent, out Image icon, out GameObject ad, out GameObject rebate, out Text price)
	{
		icon = Kit.Add<Image>(name + " Offer Icon", parent);
		ad = Kit.Text(name + " Offer Ad", parent, "FREE WITH AD").gameObject;
		rebate = Kit.Text(name + " Offer Rebate", parent, "-50%").gameObject;
		price = Kit.Text(name + " Offer Price", parent);
	}

	static Button_BuyTeleport Teleport(string name, SectionType to, int price, Transform parent)
	{
		Button_BuyTeleport buy = Kit.Button("Button_Teleport" + name, parent, null).gameObject.AddComponent<Button_BuyTeleport>();
		buy.GetComponent<Button>().onClick.AddListener(buy.TryBuyPowerUp);
		buy.TeleportToSectionType = to;
		buy.Price = price;
		buy.m_PriceText = Kit.Text(name + " Price", buy.transform);
		buy.LockedGO = Kit.Text(name + " Locked", buy.transform, "LOCKED").gameObject;
		buy.LockedGO.SetActive(false); // the HARD button shows it while HARD has not been reached
		return buy;
	}
}
