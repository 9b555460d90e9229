using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

/// <summary>
/// Single store listener: builds the product catalogue, starts purchases, validates receipts and
/// grants content.
/// </summary>
public class StoreManager : MonoBehaviour, IStoreListener {

    public static string kProductIDConsumable =		"consumable"; 
    public static string kProductIDNonConsumable = "nonconsumable";

    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 
    
    public static StoreManager    Instance;
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    private static Action<bool> oc;
    

	/// <summary>
	/// Only the first instance survives; later copies destroy their whole GameObject.
	/// </summary>
	private void Awake() {
        if (Instance == null) {
            Instance = this;
        } else {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() {

        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //non consumables
        for (int i = 0; i < GameConstants.IAP_NonConsumableIds.Length; i++) {
            // Ids are lowercased here and in BuyProductID and ProcessPurchase, so lookups match
            // regardless of the case in GameConstants.
            builder.AddProduct(GameConstants.IAP_NonConsumableIds[i].ToLower(), ProductType.NonConsumable);
        }

        //consumables
        for (int i = 0; i < GameConstants.IAP_ConsumableIds.Length; i++)
        {
            builder.AddProduct(GameConstants.IAP_ConsumableIds[i].ToLower(), ProductType.Consumable);
        }

        // Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// True only after OnInitialized has stored both the controller and the extension provider.
    /// </summary>
    public bool IsReady {
        get {
            return IsInitialized();
        }
    }

    private bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// The analytics event is logged even when BuyProductID refuses the purchase, so it counts
    /// attempts, not starts.
    /// </summary>
    public void BuyConsumable(string consumableId) {
        BuyProductID(consumableId);

        // Logging the event to google analytics
        if (GoogleAnalyticsV3.instance != null) {
            GoogleAnalyticsV3.instance.LogEvent("IAP", "Try Buy Consumable", consumableId, 1);
        }

        // Logging the event to Unity Analytics
        var productIdEvent = "Try Buy Consumable";
        var productIdMobileEventParameters = new Dictionary<string, object>();
        productIdMobileEventParameters.Add("productId", consumableId);
        Analytics.CustomEvent(productIdEvent, productIdMobileEventParameters);
    }

    public void BuyNonConsumable(string nonConsumableId)
    {
        BuyProductID(nonConsumableId);

        // Logging the event to google analytics
        if (GoogleAnalyticsV3.instance != null)
        {
            GoogleAnalyticsV3.instance.LogEvent("IAP", "Try Buy Non Consumable", nonConsumableId, 1);
        }

        // Logging the event to Unity Analytics
        var productIdEvent = "Try Buy Non Consumable";
        var productIdMobileEventParameters = new Dictionary<string, object>();
        productIdMobileEventParameters.Add("productId", nonConsumableId);
        Analytics.CustomEvent(productIdEvent, productIdMobileEventParameters);
    }

    /// <summary>
    /// Returns null while uninitialized or when the product or its metadata is missing; callers
    /// must handle null.
    /// </summary>
    public string GetProductLocalizedPrice(string productId) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.metadata != null) {
                return product.metadata.localizedPriceString;
            } else {
                return null;
            }
        } else {
            return null;
        }
    }

    /// <summary>
    /// Lowercasing matches the ids registered in InitializePurchasing.
    /// </summary>
    void BuyProductID(string productId) {

        productId = productId.ToLower();

        // If Purchasing has been initialized ...
        if (IsInitialized()) {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) 
			{
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            } else {
                // ... report the product look-up failure situation  
                Debug.LogError("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else
        // Otherwise ...
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer) {

            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        } 
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    

    /// <summary>
    /// Storing both references here is what makes IsInitialized true; the STORE_READY event fires
    /// afterwards.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Firing event to warm the app
        EventManager.Instance.FireEvent(EventType.STORE_READY);
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Content is granted only when a receipt in the validated set names the purchased id, compared
    /// ignoring case.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        // The validator uses the Google Play and Apple key data and the app bundle identifier;
        // receipts from another bundle fail validation.
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.bundleIdentifier);

        try {

            var productId = args.purchasedProduct.definition.id.ToLower();

            var isValid = false;
            // Prepare the validator with the secrets we prepared in the Editor obfuscation window.

            IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result) {

                if (string.Equals(productReceipt.productID, productId, StringComparison.OrdinalIgnoreCase)) {
                    isValid = true;
                }

                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }

            if (isValid) {
                // Continue to unlock content!
                UnlockContent(productId);

                //upload to unity analytics
                var consumableProductIdEvent = "IAP Purchase Confirmed";
                var consumableProductIdMobileEventParameters = new Dictionary<string, object>();
                consumableProductIdMobileEventParameters.Add("productId", productId);
                Analytics.CustomEvent(consumableProductIdEvent, consumableProductIdMobileEventParameters);

            } else {

                Debug.Log("Invalid receipt, not unlocking content");
            }
        } catch (IAPSecurityException) {

            Debug.Log("Invalid receipt, not unlocking content");
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The four consumable ids map by index to IAP_OrbPackContent amounts; any other id is added to
    /// the collection as an item.
    /// </summary>
    public void UnlockContent(string purchasedProductId) {
        //Orbs purchase
        if (string.Equals(purchasedProductId, GameConstants.IAP_ConsumableIds[0], StringComparison.Ordinal)) {
            GameManager.Instance.AddMoney(GameConstants.IAP_OrbPackContent[0]);

        } else if (string.Equals(purchasedProductId, GameConstants.IAP_ConsumableIds[1], StringComparison.Ordinal)) {
			GameManager.Instance.AddMoney(GameConstants.IAP_OrbPackContent[1]);

        } else if (string.Equals(purchasedProductId, GameConstants.IAP_ConsumableIds[2], StringComparison.Ordinal))
        {
			GameManager.Instance.AddMoney(GameConstants.IAP_OrbPackContent[2]);

        } else if (string.Equals(purchasedProductId, GameConstants.IAP_ConsumableIds[3], StringComparison.Ordinal))
        {
			GameManager.Instance.AddMoney(GameConstants.IAP_OrbPackContent[3]);

        // Regular else product
        } 
        else {
            UserCollection.Instance.AddItemToCollection(purchasedProductId);
        }
    }

    /// <summary>
    /// Failures are logged to both analytics services with the product id and the failure reason.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // Logging the event to google analytics
        if (GoogleAnalyticsV3.instance != null)
        {
            GoogleAnalyticsV3.instance.LogEvent("IAP", "IAP Purchase Failed", failureReason.ToString(), 1);
        }
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        //upload to unity analytics
		var productIdEvent = "IAP Purchase Failed";
		var productIdMobileEventParameters = new Dictionary<string, object>();
        productIdMobileEventParameters.Add("productId", product.definition.id);
        productIdMobileEventParameters.Add("error", failureReason.ToString());
        Analytics.CustomEvent(productIdEvent, productIdMobileEventParameters);
	}
}
