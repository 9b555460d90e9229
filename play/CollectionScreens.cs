using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The collection: the collection loader, the store and lottery managers, the money overlay, the costumes worn by
/// the player, and the screens of the character select (6), the lottery (7) and the orb store (11), opened from the
/// main menu.
/// </summary>
public static class CollectionScreens
{
	// shino is free (unlocked by default); 8_bit_ninja has "_" in its id; hood is sold; dealabs can't be bought.
	static readonly string[] CostumeIds = { "shino", "8_bit_ninja", "hood", "dealabs" };
	const int ColorSchemes = 3;

	public static void Build()
	{
		UIGameplayController ui = GameplayScene.UI;

		// The collection's default items (World adds the DataManager), the store and the lottery.
		CollectionLoader loader = Kit.Add<CollectionLoader>("Collection Loader", null);
		Kit.Add<StoreManager>("Store Manager", null);
		LotteryManager lottery = Kit.Add<LotteryManager>("Lottery Manager", null);

		// The costumes: plain prefabs (the costume and its colour schemes), a copy of each on the player, who wears
		// the free one instead of World's blank costume.
		List<CharacterCostume> worn = new List<CharacterCostume>();
		foreach (string id in CostumeIds)
		{
			CharacterCostume copy = Object.Instantiate(CostumePrefab(id));
			copy.transform.SetParent(World.Player.m_Costume.transform.parent, false);
			copy.gameObject.SetActive(false);
			worn.Add(copy);
		}
		worn[3].BlockIAP = true;
		worn[3].GetURL = "https://example.com/costumes/dealabs";
		World.Player.m_Costume.gameObject.SetActive(false);
		World.Player.m_Costume = worn[0];
		worn[0].gameObject.SetActive(true);
		loader.addToUnlocked = new List<Unlockable> { worn[0] };
		// The free costume's first colour scheme comes with it; the lottery's colour rewards are its other schemes.
		loader.addToUnlockedByName = new List<string> { worn[0].GetColorSchemePrefix() + 0 };
		lottery.unlockables = new List<Unlockable> { worn[0].GetComponents<CharacterColor>()[1], worn[0].GetComponents<CharacterColor>()[2], worn[2] };

		// The overlay that shakes World's money widget (and shows it on the panels that ask for it).
		if (Object.FindObjectOfType<OverlayMoneyWidget>() == null)
			Kit.Add<OverlayMoneyWidget>("Money Overlay", ui.transform).MoneyWidgetGO = World.Money.gameObject;

		BuildCharacterSelect(ui, worn);
		PanelLottery lotteryPanel = BuildLottery(ui, worn);
		BuildOrbStore(ui);

		// The main menu's ways in.
		Transform menu = World.MainMenu.transform;
		Kit.Button("Button_Characters", menu, () => ui.ShowScreen(UiScreenId.CHARACTER_SELECT));
		Kit.Button("Button_Lottery", menu, () => ui.ShowScreen(UiScreenId.PARCHMENT)).onClick.AddListener(lotteryPanel.HideReward);
		Button orbs = Kit.Button("Button_BuyOrbs", menu, null);
		orbs.onClick.AddListener(orbs.gameObject.AddComponent<Button_ShowPanelBuyOrbs>().Action);
	}

	/// <summary>
	/// A costume as its prefab: the costume and one CharacterColor per colour scheme ("id_colorScheme_i").
	/// </summary>
	static CharacterCostume CostumePrefab(string id)
	{
		return Host.Asset(() =>
		{
			CharacterCostume costume = new GameObject("Costume " + id).AddComponent<CharacterCostume>();
			costume.ItemUniqueId = id;
			costume.m_MainMaterial = new Material();
			for (int i = 0; i < ColorSchemes; i++)
			{
				CharacterColor color = costume.gameObject.AddComponent<CharacterColor>();
				color.ItemUniqueId = costume.GetColorSchemePrefix() + i;
				color.color = new Color(i / 2f, 0.5f, 1f - i / 2f);
				color.specialColor = new Color(i == 0 ? 1f : 0f, i == 1 ? 1f : 0f, i == 2 ? 1f : 0f);
				color.material = new Material();
				color.material.color = color.color;
			}
			return costume;
		});
	}

	/// <summary>
	/// A UI copy of a worn costume (the carousel element and the reward panel show one).
	/// </summary>
	static CarouselCharacterCostume CostumeView(string name, Transform parent, CharacterCostume linked)
	{
		CarouselCharacterCostume view = Kit.Add<CarouselCharacterCostume>(name, parent);
		view.linkedCostume = linked;
		view.colors = new List<Color>();
		view.materials = new List<Material>();
		view.specialColors = new List<Color>();
		return view;
	}

	static void BuildCharacterSelect(UIGameplayController ui, List<CharacterCostume> worn)
	{
		PanelCharacterSelect panel = Kit.Screen<PanelCharacterSelect>(ui, UiScreenId.CHARACTER_SELECT, "Panel Character Select");
		panel.ShowMoneyWidget = true;

		// The costume carousel: tapping an element scrolls to it (the scroll reports its position to the carousel).
		Carousel carousel = Kit.Add<Carousel>("Costume Carousel", panel.transform);
		carousel.m_ScrollRect = carousel.gameObject.AddComponent<ScrollRect>();
		carousel.m_CarouselCenter = carousel.transform;
		carousel.m_ElementName = Kit.Text("Costume Name", panel.transform, worn[0].ItemUniqueId);
		carousel.ValueChanged = panel.UpdateUI;
		for (int i = 0; i < worn.Count; i++)
		{
			CarouselCharacterCostume view = CostumeView("Costume " + worn[i].ItemUniqueId, carousel.transform, worn[i]);
			Kit.Object("Character Lock", view.transform);
			CarouselElement element = view.gameObject.AddComponent<CarouselElement>();
			element.Name = worn[i].ItemUniqueId;
			Vector2 position = new Vector2(i / (worn.Count - 1f), 0f);
			view.gameObject.AddComponent<Button>().onClick.AddListener(() => carousel.OnValueChanged(position));
			carousel.m_ElementsInCarousel.Add(element);
			panel.CostumesInUI.Add(view);
		}
		panel.CharacterCarousel = carousel;
		panel.CharacterSelection.Add(carousel.gameObject);
		panel.m_LockedElementTextGO = Kit.Object("Locked Label", panel.transform);

		// Equip / get / buy the costume shown, its colour schemes, a promo code, back.
		panel.m_BuyEquipButton = Kit.Text("Costume Action", Kit.Button("Button_CostumeAction", panel.transform, panel.TryValidateCharacterSelection).transform);
		panel.palette = Kit.Add<CarouselColorPalette>("Color Palette", panel.transform);
		panel.palette.colorButtons = new List<CarouselColorButton>();
		for (int i = 0; i < ColorSchemes; i++)
		{
			CarouselColorButton swatch = Kit.Button("Button_Color" + i, panel.palette.transform, null).gameObject.AddComponent<CarouselColorButton>();
			swatch.button = swatch.GetComponent<Button>();
			swatch.image = swatch.gameObject.AddComponent<Image>();
			panel.palette.colorButtons.Add(swatch);
		}
		panel.m_UseACodeField = Kit.Add<InputField>("CodeField", panel.transform);
		panel.m_UseACodeField.text = "Use a Code";
		panel.m_UseACodeField.onEndEdit.AddListener(panel.TryUnlockCode);
		Kit.Button("Button_BackFromCharacters", panel.transform, ui.ShowPreviousScreen);
	}

	static PanelLottery BuildLottery(UIGameplayController ui, List<CharacterCostume> worn)
	{
		PanelLottery panel = Kit.Screen<PanelLottery>(ui, UiScreenId.PARCHMENT, "Panel Lottery");
		panel.ShowMoneyWidget = true;
		panel.BuySound = Kit.Clip();
		panel.m_PriceText = Kit.Text("Parchment Price", panel.transform);
		Button buy = Kit.Button("Button_BuyParchment", panel.transform, panel.TryBuyParchment);
		buy.gameObject.AddComponent<Image>().color = Color.grey;
		buy.gameObject.AddComponent<Button_ChangeMaterialIfEnoughMoney>().ImageMaterial = new Material();
		panel.BuyButtonGO = buy.gameObject;
		panel.BackButtonGO = Kit.Button("Button_BackFromLottery", panel.transform, panel.BackButton).gameObject;

		// The sealed parchment: each tap on it is a hit.
		ParchmentAnimation parchment = Kit.Add<ParchmentAnimation>("Parchment", panel.transform);
		parchment.gameObject.AddComponent<Button>().onClick.AddListener(panel.TryBreakParchment);
		parchment.TopParchment = Kit.Object("Top Parchment", parchment.transform);
		parchment.Sheet = Kit.Object("Sheet", parchment.transform);
		parchment.BottomParchment = Kit.Object("Bottom Parchment", parchment.transform);
		parchment.SealGO = Kit.Object("Seal", parchment.transform);
		parchment.FXGO = Kit.Object("Parchment FX", parchment.transform);
		parchment.TapTuto = Kit.Text("Tap Tuto", parchment.transform, "TAP!").gameObject;
		parchment.SealExplosion = parchment.SealGO.AddComponent<ParticleSystem>();
		parchment.PreciousParticles = parchment.FXGO.AddComponent<ParticleSystem>();
		parchment.OpenSound = Kit.Clip();
		parchment.RewardSound = Kit.Clip();
		parchment.ShowParchmentSound = Kit.Clip();
		parchment.ShakeSounds.Add(Kit.Clip(0.1f));

		// What the parchment holds: orbs, or a costume or colour scheme shown on its UI copy.
		panel.moneyPanel = Kit.Add<PanelMoneyReward>("Money Reward", panel.transform);
		panel.moneyPanel.amountText = Kit.Text("Money Reward Amount", panel.moneyPanel.transform);
		panel.costumePanel = Kit.Add<PanelCostumeReward>("Costume Reward", panel.transform);
		panel.costumePanel.costumeNameText = Kit.Text("Reward Name", panel.costumePanel.transform);
		panel.costumePanel.costumes = new List<CarouselCharacterCostume>();
		foreach (CharacterCostume costume in worn)
			panel.costumePanel.costumes.Add(CostumeView("Reward " + costume.ItemUniqueId, panel.costumePanel.transform, costume));
		Kit.Button("Button_EquipReward", panel.costumePanel.transform, panel.costumePanel.EquipUnlockedCostume);
		return panel;
	}

	static void BuildOrbStore(UIGameplayController ui)
	{
		Panel panel = Kit.Screen<Panel>(ui, UiScreenId.BUY_ORBS, "Panel Buy Orbs");
		panel.ShowMoneyWidget = true;
		for (int i = 0; i < GameConstants.IAP_ConsumableIds.Length; i++)
		{
			Button button = Kit.Button("Button_Buy_" + GameConstants.IAP_ConsumableIds[i], panel.transform, null);
			Button_BuyOrbPack pack = button.gameObject.AddComponent<Button_BuyOrbPack>();
			pack.PackId = i;
			pack.OrbCount = Kit.Text("Pack " + i + " Orbs", button.transform);
			pack.BuyText = Kit.Text("Pack " + i + " Price", button.transform);
			button.onClick.AddListener(pack.Action);
		}
		Button restore = Kit.Button("Button_RestorePurchases", panel.transform, null);
		restore.onClick.AddListener(restore.gameObject.AddComponent<Button_RestorePurchasesiOS>().Action);
		Kit.Button("Button_BackFromOrbs", panel.transform, ui.ShowPreviousScreen);
	}
}
