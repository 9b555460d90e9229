/*
 * Runs the costume selection screen. The carousel's current element decides three things: the
 * label of the single action button, the colour palette, and what validating does, which is to
 * equip, open an external page or start a store purchase. Equipping switches which costume object
 * on the player is active and stores its unique id in PlayerPrefs, and Start reads it back through
 * UseLastCostume so the choice outlasts a restart. Collection changes arrive through a static
 * UserCollection event that refreshes locks and the button. Typed codes go to
 * CharacterScoreManager, whose later answer reaches codeResult, which grants the reward and marks
 * the code used.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Analytics;

public class PanelCharacterSelect : Panel {

    /// <summary>
    /// Set in Awake so other screens can reach the panel; with two instances, the last one to wake
    /// wins.
    /// </summary>
    public static PanelCharacterSelect Instance;

    public Carousel CharacterCarousel;
    public List<GameObject> CharacterSelection = new List<GameObject>();

    /// <summary>
    /// One entry per costume in the carousel. UpdateLocks and UseLastCostume walk this list, so a
    /// costume missing from it is neither lock-refreshed nor restored at start-up.
    /// </summary>
    public List<CarouselCharacterCostume> CostumesInUI = new List<CarouselCharacterCostume>();
    public CarouselColorPalette palette;

    public GameObject m_LockedElementTextGO;

    public RectTransform m_CharacterModelViewer;

    public Text m_BuyEquipButton;

    public InputField m_UseACodeField;
    /// <summary>
    /// Remembers the code as typed so codeResult, which only receives the server result, can mark
    /// that code as used.
    /// </summary>
    private string lastUsedCode;

    private int locktween = -1;

    private void Awake() {
        Instance = this;

    }

    private void Start() {
        ShowCharacterSelection();

        // The locked label is switched on but scaled to zero, which keeps it invisible while
        // leaving it ready to be scaled up later.
        m_LockedElementTextGO.SetActive(true);
        m_LockedElementTextGO.transform.localScale = Vector3.zero;

        // Restores the saved costume before the screen is used, so the player starts with it
        // equipped.
        UseLastCostume();

        // The handler is on a static event, so OnDestroy must remove it again; otherwise the event
        // would keep calling into a destroyed panel.
        UserCollection.OnCollectionUpdate += UpdateLocks;
    }

    private void OnDestroy() {
        UserCollection.OnCollectionUpdate -= UpdateLocks;
    }

    public void UpdateLocks() {
        
        // Each costume re-reads its own lock state first, so that UpdateUI, called next, sees
        // current unlock flags when choosing Equip, Get or a price.
        foreach (CarouselCharacterCostume costume in CostumesInUI) {
            costume.UpdateLock();
        }
        UpdateUI();
    }

    public void ShowCharacterSelection() {

        CharacterCarousel.SetCarouselState(true);

        // Every selection object is switched on and scaled back to full size over the shared UI
        // animation duration; HideCharacterSelection reverses this by scaling to zero.
        foreach (GameObject go in CharacterSelection) {
            go.SetActive(true);
            LeanTween.scale(go, Vector3.one, UIGameplayController.Instance.AnimationDuration);
        }
        UpdateUI();
    }

    /// <summary>
    /// Chooses the action button label from the selected costume: Equip if unlocked, Get if in-app
    /// purchase is blocked, otherwise the store's localized price, or Buy when no price is known;
    /// the palette then shows the costume's colour schemes. A selection without a costume hides the
    /// button and the swatches.
    /// </summary>
    public void UpdateUI()
    {
        // The selected carousel element may hold no costume component, for example a non-costume
        // entry, and the early return handles that case.
        CarouselCharacterCostume currentCostume = CharacterCarousel.GetCurrentSelectedElement().gameObject.GetComponent<CarouselCharacterCostume>();

        if (currentCostume == null) {
            m_BuyEquipButton.transform.parent.gameObject.SetActive(false);
            palette.SetColors(string.Empty, new List<Color>(), ChangeColor);
            return;
        }

        if (currentCostume != null && currentCostume.linkedCostume.IsUnlocked)
		{
			m_BuyEquipButton.transform.parent.gameObject.SetActive(true);
			m_BuyEquipButton.text = LanguageManager.LocalizedText_Equip;
		}
        else if (currentCostume.linkedCostume.BlockIAP)
        {
            m_BuyEquipButton.transform.parent.gameObject.SetActive(true);
            m_BuyEquipButton.text = LanguageManager.LocalizedText_Get;
        }
		else
		{
            m_BuyEquipButton.transform.parent.gameObject.SetActive(true);

		

            // boutons "BUY"
            string priceString = StoreManager.Instance.GetProductLocalizedPrice(currentCostume.linkedCostume.ItemRealId);
            // The store gives no price until it has product data, so the generic Buy label covers
            // that gap.
            if (string.IsNullOrEmpty(priceString)) {
                m_BuyEquipButton.text = LanguageManager.LocalizedText_Buy;
            } else {
                m_BuyEquipButton.text = priceString;
            }


		}

        // The palette gets ChangeColor as its callback, so picking a swatch passes its index
        // straight into ChangeColor.
        palette.SetColors(currentCostume.linkedCostume.GetColorSchemePrefix(), currentCostume.colors, ChangeColor);
    }

    /// <summary>
    /// Called when validating this panel
    /// Checks if costume is unlocked, equips it or propose to buy it
    /// </summary>
    public void TryValidateCharacterSelection() {
        // Selections without a costume match none of the three branches, so validating them does
        // nothing.
        CarouselCharacterCostume currentCostume = CharacterCarousel.GetCurrentSelectedElement().gameObject.GetComponent<CarouselCharacterCostume>();

        if (currentCostume != null && currentCostume.linkedCostume.IsUnlocked) {
            // ChangeModel equips the costume and saves its unique id before the event is logged
            // and the previous screen is shown.
            ChangeModel();

            if (GoogleAnalyticsV3.instance != null) {
                GoogleAnalyticsV3.instance.LogEvent("Costume", "Equip Costume", currentCostume.linkedCostume.ItemRealId, 1);
            }

            Analytics.CustomEvent("Equip Costume", new Dictionary<string, object>() {
                {"CostumeID", currentCostume.linkedCostume.ItemRealId},
                {"CurrentMoney", UserCollection.Instance.CurrentMoney}
            });

            UIGameplayController.Instance.ShowPreviousScreen();
        }
        
		
        else if (currentCostume != null && currentCostume.linkedCostume.BlockIAP)
        {
            // Costumes that cannot be bought in-app send the player to the costume's own URL, and
            // a feedback text says so.
            Application.OpenURL(currentCostume.linkedCostume.GetURL);
            if (GoogleAnalyticsV3.instance != null)
            {
                GoogleAnalyticsV3.instance.LogEvent("Costume", "Click Get Costume", currentCostume.linkedCostume.ItemRealId, 1);
            }

            Analytics.CustomEvent("Click Get Costume", new Dictionary<string, object>() {
                    {"CostumeID", currentCostume.linkedCostume.ItemRealId},
                    {"CurrentMoney", UserCollection.Instance.CurrentMoney}
                });
            FXManager.Instance.PlayFeedbackText("Can't be bought");
        }

        else if (currentCostume != null) {
            if (GoogleAnalyticsV3.instance != null)
            {
                GoogleAnalyticsV3.instance.LogEvent("Costume", "Click Buy Costume", currentCostume.linkedCostume.ItemRealId, 1);
            }
            Analytics.CustomEvent("Click Buy Costume",
                new Dictionary<string, object>() {
                    {"CostumeID", currentCostume.linkedCostume.ItemRealId},
                    {"CurrentMoney", UserCollection.Instance.CurrentMoney}

                });

			// The purchase is keyed by ItemRealId, the same id used for the store price in
			// UpdateUI. The outcome is not handled here; the collection update event later
			// refreshes the locks.
			StoreManager.Instance.BuyNonConsumable(currentCostume.linkedCostume.ItemRealId);

        }
    }

    public void UseLastCostume() {
        // Without a saved key nothing changes and the player keeps the costume it already has
        // active.
        if (PlayerPrefs.HasKey("lastCostumeUsedId")) {
            string lastCostumeUsedId = PlayerPrefs.GetString("lastCostumeUsedId", "Shino");
            for (int i = 0; i < CostumesInUI.Count; i++) {
                // Matches on ItemUniqueId, the id ChangeModel writes. If no costume in the list
                // matches, the current costume stays equipped.
                if (string.Equals(lastCostumeUsedId, CostumesInUI[i].linkedCostume.ItemUniqueId)) {
                    PlayerControl.Instance.m_Costume.gameObject.SetActive(false);
                    PlayerControl.Instance.m_Costume = CostumesInUI[i].linkedCostume;
                    PlayerControl.Instance.m_Costume.gameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    public void ChangeModel() {
        // Smoke is placed half a grid cell above the player's position, so it appears around the
        // body and not at the feet.
        FXManager.Instance.PlaySmoleParticles(PlayerControl.Instance.transform.position + new Vector3(0, GridElement.CaseScale.y/2, 0));
        // The old costume is hidden before the selection is checked, so the selected costume
        // replaces it as the only active one.
        PlayerControl.Instance.m_Costume.gameObject.SetActive(false);
        CarouselCharacterCostume currentCharacter = CharacterCarousel.GetCurrentSelectedElement().gameObject.GetComponent<CarouselCharacterCostume>();
        if (currentCharacter != null) {
            PlayerControl.Instance.m_Costume = currentCharacter.linkedCostume;
            PlayerControl.Instance.m_Costume.gameObject.SetActive(true);
            // Only the unique id is persisted; UseLastCostume looks it up again in CostumesInUI on
            // the next start.
            PlayerPrefs.SetString("lastCostumeUsedId", currentCharacter.linkedCostume.ItemUniqueId);
        }
    }

    // on a color palette button
    public void ChangeColor(int colorIndex)
    {
        // ChangeModel runs first so the colour lands on the costume just equipped from the
        // selection, not on whatever the player wore before.
        ChangeModel();
        CarouselCharacterCostume currentCharacter = CharacterCarousel.GetCurrentSelectedElement().gameObject.GetComponent<CarouselCharacterCostume>();

        if (currentCharacter)
        {
          
			// colorIndex indexes materials and specialColors in parallel, so both arrays need an
			// entry at that index; for index 2, the body gets materials[2] and the scarf gets
			// specialColors[2].
			PlayerControl.Instance.m_Costume.ApplyMaterialToBodyRenderers(currentCharacter.materials[colorIndex]);
            PlayerControl.Instance.m_Costume.SetScarfColor(currentCharacter.specialColors[colorIndex]);

			// The same material goes onto the preview model, so the carousel shows the colour the
			// player now wears.
			currentCharacter.uiCostume.ApplyMaterialToBodyRenderers(currentCharacter.materials[colorIndex]);
		}
	}

    public void HideCharacterSelection() {

        CharacterCarousel.SetCarouselState(false);
        foreach (GameObject go in CharacterSelection) {
            // Each object is switched off only once its shrink tween finishes, so it vanishes
            // visually before it stops being active.
            LeanTween.scale(go, Vector3.zero, 0.5f).setOnComplete(delegate() {
                go.SetActive(false);
            });
        }
    }

    #region Get tokens
    /// <summary>
    /// called when "validating" code
    /// </summary>
    public void TryUnlockCode(string code) {


        // Stored before validation, because codeResult arrives later and needs the code to mark it
        // used.
        lastUsedCode = code;

        // An already used code gets the error shake at once, without asking the server.
        if(UserCollection.Instance.HasCodeBeenUsed(code)) {
            SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);
            m_UseACodeField.text = "Error";
            m_UseACodeField.interactable = false;
            
            // The guard stops a second shake from starting while one is running. The running
            // shake's completion still restores the field's text and interactivity.
            if(!LeanTween.isTweening(m_UseACodeField.gameObject)) {
                // Moves the field 5 units right over 0.05 s and ping-pongs back three times, a
                // short shake; completion resets the placeholder text and re-enables input.
                LeanTween.moveLocalX(m_UseACodeField.gameObject, m_UseACodeField.transform.localPosition.x + 5, 0.05f).setLoopPingPong(3).setOnComplete(delegate() {
                    m_UseACodeField.text = "Use a Code";
                    m_UseACodeField.interactable = true;
                });
            }
        } else {
            
            // The field stays disabled showing the loading text until codeResult re-enables it.
            CharacterScoreManager.Instance.ValidateToken(code.ToUpper(), codeResult);

            m_UseACodeField.text = "Loading...";
            m_UseACodeField.interactable = false;
        }
    }

    public void codeResult(CharacterScoreManager.ValidateTokenResult result) {

        Debug.LogError("CALLBACK");

        // The server's error message is only logged. Whether the code succeeds depends entirely on
        // the reward string.
        if(! string.IsNullOrEmpty ( result.errorMessage ) ) { 
            Debug.Log("Token Error message : " + result.errorMessage + " reward : " + result.reward);
        }
        
        // An empty reward, whatever the error message, takes the error path at the bottom.
        if (!string.IsNullOrEmpty( result.reward )) {
            m_UseACodeField.text = "Use a code";
            m_UseACodeField.interactable = true;

            // Collection items are added to the collection and shown on the parchment screen.
            // Rewards that are neither an item nor a positive orb amount fall through to the error
            // shake, and the code is not marked used.
            if (GameConstants.RewardCodeIsUnlockable(result.reward)) {
                UIGameplayController.Instance.ShowScreen(UiScreenId.PARCHMENT);
			    PanelLottery.Instance.ShowParchment(new Reward(new UnlockableInCollection(result.reward)));
			    UserCollection.Instance.AddItemToCollection(result.reward);
                // Codes are marked used only after a recognised reward, so a failed attempt can be
                // tried again.
                UserCollection.Instance.CodeHasBeenUsed(lastUsedCode);
            }
            else if ( GameConstants.GetRewardOrbAmount( result.reward ) > 0) {
                UIGameplayController.Instance.ShowScreen(UiScreenId.PARCHMENT);
                PanelLottery.Instance.ShowParchment(new Reward(GameConstants.GetRewardOrbAmount(result.reward)));
                UserCollection.Instance.CodeHasBeenUsed(lastUsedCode);
            }
            else {
                SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);
                m_UseACodeField.text = "Error";
            

                if(!LeanTween.isTweening(m_UseACodeField.gameObject)) {
                    LeanTween.moveLocalX(m_UseACodeField.gameObject, m_UseACodeField.transform.localPosition.x + 5, 0.05f).setLoopPingPong(3).setOnComplete(delegate() {
                        m_UseACodeField.text = "Use a Code";
                        m_UseACodeField.interactable = true;
                    });
                }
            }

        } else {
            SoundManager.Instance.Play(SoundManager.Instance.ShakeSound);
            m_UseACodeField.text = "Error";

        

            if(!LeanTween.isTweening(m_UseACodeField.gameObject)) {
                LeanTween.moveLocalX(m_UseACodeField.gameObject, m_UseACodeField.transform.localPosition.x + 5, 0.05f).setLoopPingPong(3).setOnComplete(delegate() {
                    m_UseACodeField.text = "Use a Code";
                    m_UseACodeField.interactable = true;
                });
            }
        }
    }
    #endregion
}
