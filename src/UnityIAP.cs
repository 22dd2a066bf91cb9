/*
 * Sells in-app products through the Unity Purchasing library and turns confirmed purchases into
 * game rewards, passing results to the rest of the game through the shared
 * Game_GlobalVar.IAP_State value. Start runs InitializePurchasing, which registers every product
 * and builds a receipt validator; the library then calls back OnInitialized or OnInitializeFailed.
 * ResponseWait is the static driver: when it sees RESPONSE_WAITING_INIT it buys whatever
 * Soccer.selectedIAP names, keeps adding Time.deltaTime while the state stays RESPONSE_WAITING,
 * and on any other positive state shows a result message, saves and resets. ProcessPurchase
 * validates the receipt and calls Success, which sets a SUCCESS state and grants cash or an
 * unlock; OnPurchaseFailed and RestorePurchases set the FAIL and restore states that end the wait.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
#pragma warning disable 0612 // Obsolete

public class UnityIAP : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Generic product ids; the same strings are registered with the store, compared in
	/// ProcessPurchase and Success, and used by GetPrice, so renaming one changes all three paths.
	/// </summary>
	private static string consumable_01              = "footyball_cash_10_million";
	private static string consumable_02              = "footyball_cash_100_million";

	/// <summary>
	/// The eight non-consumables map in order to unlockItem indices 0 to 7, with non_consumable_00
	/// becoming index 0 and non_consumable_07 becoming index 7.
	/// </summary>
	private static string non_consumable_00          = "footyball_remove_ads";
	private static string non_consumable_01          = "footyball_league_england";
	private static string non_consumable_02          = "footyball_league_spain";
	private static string non_consumable_03          = "footyball_league_germany";
	private static string non_consumable_04          = "footyball_league_italy";
	private static string non_consumable_05          = "footyball_league_france";
	private static string non_consumable_06          = "footyball_league_usa";
	private static string non_consumable_07          = "footyball_league_china";

	/// <summary>
	/// Registered and purchasable, but ProcessPurchase only logs it and Success has no branch for
	/// it, so buying it grants nothing and sets no state.
	/// </summary>
	private static string subscription               = "test_game_subscription";
	
	/// <summary>
	/// Static, so they are shared by every UnityIAP instance and outlive the one that initialized;
	/// Start checks this field so that later instances skip initialization once a controller
	/// exists.
	/// </summary>
	private static IStoreController m_StoreController;													// The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider;											// The store-specific Purchasing subsystems.
	/// <summary>
	/// Per-instance and assigned only in InitializePurchasing, so ProcessPurchase depends on that
	/// method having run on this same instance.
	/// </summary>
	private CrossPlatformValidator validator;
	
	/// <summary>
	/// Initializes only while no controller has been received; until OnInitialized fires the
	/// controller is still null.
	/// </summary>
	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}
	
	/// <summary>
	/// Registers all products, then starts the asynchronous library setup; the controller arrives
	/// later in OnInitialized, so nothing can be bought or priced before that callback.
	/// </summary>
	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized()) return;																	// ... we are done here.
		
		// Create a builder, first passing in a suite of Unity provided stores.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Add products that will be purchasable and indicate its type.
		builder.AddProduct(consumable_01,	 ProductType.Consumable, new IDs(){{consumable_01 + "_mac",			MacAppStore.Name}});
		// Each IDs entry maps the generic id to a Mac App Store id with "_mac" appended, so
		// "footyball_cash_100_million" is sold there as "footyball_cash_100_million_mac"; other
		// stores use the generic id.
		builder.AddProduct(consumable_02,	 ProductType.Consumable, new IDs(){{consumable_02 + "_mac",			MacAppStore.Name}});

		// Non-consumables are kept by the store, so they can come back later through restore and
		// ProcessPurchase.
		builder.AddProduct(non_consumable_00,ProductType.NonConsumable, new IDs(){{non_consumable_00 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_01,ProductType.NonConsumable, new IDs(){{non_consumable_01 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_02,ProductType.NonConsumable, new IDs(){{non_consumable_02 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_03,ProductType.NonConsumable, new IDs(){{non_consumable_03 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_04,ProductType.NonConsumable, new IDs(){{non_consumable_04 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_05,ProductType.NonConsumable, new IDs(){{non_consumable_05 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_06,ProductType.NonConsumable, new IDs(){{non_consumable_06 + "_mac",	MacAppStore.Name}});
		builder.AddProduct(non_consumable_07,ProductType.NonConsumable, new IDs(){{non_consumable_07 + "_mac",	MacAppStore.Name}});
		
		builder.AddProduct(subscription,	 ProductType.Subscription, new IDs(){{subscription + "_mac",			MacAppStore.Name}});


		// The validator checks receipts against the Google Play and Apple tangle data and the
		// app's bundle identifier; ProcessPurchase calls it before granting anything.
		validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
		
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration and this class.
		UnityPurchasing.Initialize(this, builder);
	}
	
	/// <summary>
	/// Restores only on iPhone and macOS players; every path either sets an IAP_State that
	/// ResponseWait reports, or starts the asynchronous restore whose callback sets one.
	/// </summary>
	public void RestorePurchases()
	{
		Debug.Log("UnityIAP ===============================================");
		
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// Without a controller there is no extension provider to ask, so it fails at once with
			// a state that ResponseWait turns into a message.
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_RESTORE_NOT_INITIALIZED;
			Debug.Log("UnityIAP.RestorePurchases: FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ...
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("UnityIAP.RestorePurchases: RestorePurchases started ...");
			
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
			// Restored items themselves are delivered one by one through ProcessPurchase, which
			// calls Success; this callback only reports whether the restore request itself went
			// through.
			Debug.Log("UnityIAP.RestorePurchases: RestorePurchases continuing: " + result +". If no further messages, no purchases available to restore.");
				// On a false result IAP_State is left as it was, so whatever waiting state
				// ResponseWait set stays in place.
				if (result) {
					Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_RESTORE_PURCHASES;
				}
			});
		}
		// otherwise ...
		else
		{
			// Any other platform, Android included, reports that restoring is not supported.
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_RESTORE_NOT_SUPPORTED;
            Debug.Log("UnityIAP.RestorePurchases: RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// Starts a purchase only when the library is initialized and the store lists the product as
	/// available; the outcome arrives later in ProcessPurchase or OnPurchaseFailed. The failure
	/// branches here only log and leave IAP_State unchanged.
	/// </summary>
	private void BuyProductID(string productId)
	{
		Debug.Log("UnityIAP ===============================================");
		
		// Exceptions from the product lookup or InitiatePurchase are caught and logged, and
		// IAP_State is not changed.
		try
		{
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
				Product product = m_StoreController.products.WithID(productId);
				
				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// The log shows definition.id, which is the generic id, even on the Mac store.
					Debug.Log(string.Format("UnityIAP.BuyProductID: Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
				// Otherwise ...
				else
				{
					Debug.Log("UnityIAP.BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");// ... report the product look-up failure situation  
				}
			}
			// Otherwise ...
			else
			{
				Debug.Log("UnityIAP.BuyProductID: BuyProductID FAIL. Not initialized.");// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
			}
		}
		catch (Exception e) // catch exception
		{
			Debug.Log("UnityIAP step 2: BuyProductID: FAIL. Exception during purchase. " + e);// ...  report the purchase exception and return false
		}
	}
	
	#region Initialisation Callbacks
	
	/// <summary>
	/// Storing both references makes IsInitialized true and lets BuyProductID, GetPrice and
	/// RestorePurchases work from then on.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// An existing save file is used as the sign that this is not a first launch, so the
		// automatic restore request below runs only when no save file exists yet.
		if (!File.Exists(Path.Combine(Application.persistentDataPath, Game_GlobalVar.saveFileName)))
		{
			Debug.Log("UnityIAP.OnInitialized: check to restore any purchases...");
		}
		else
		{
			Debug.Log("UnityIAP.OnInitialized: already checked restore purchases");
			return;
		}

		// The result is only logged here; any restored purchases arrive through ProcessPurchase
		// and Success as normal purchases do.
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
			if (result) {
				// This "result" isn't only for successful consumables restorations. iOS refresh recepit by prompting password.
				Debug.Log("UnityIAP.OnInitialized: attempt to restore any purchases has been successful");
			}
			else {
				Debug.Log("UnityIAP.OnInitialized: RestoreTransactions has failed");
			}
		});

	}
	
	/// <summary>
	/// The controller stays null after a failure, so GetPrice returns the purchasing-unavailable
	/// text and BuyProductID and RestorePurchases fail as not initialized.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("UnityIAP.OnInitializeFailed: InitializationFailureReason:" + error);
		switch (error)
		{
			case InitializationFailureReason.AppNotKnown:
				Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				Debug.Log("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				Debug.Log("No products available for purchase!");
				break;
		}
	}
	
	#endregion Initialisation Callbacks




	#region Purchase Callbacks

	/// <summary>
	/// Called by the library for each completed or restored purchase. Receipts are validated only
	/// on Android, iPhone and macOS players, so other platforms such as the editor go straight to
	/// granting. The return value is always Complete, which tells the library the transaction is
	/// finished and not to deliver it again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				
            try
            {
                // Validate parses the receipt and returns the receipts inside it, or throws
                // IAPSecurityException when the receipt fails the tangle data or bundle identifier
                // check.
                var result = validator.Validate(args.purchasedProduct.receipt);
                // For informational purposes, we list the receipt(s)
                Debug.Log("Receipt is valid. Contents:");
                // The loop only logs receipt fields; nothing here affects which reward is granted.
                foreach (IPurchaseReceipt productReceipt in result) {
                    Debug.Log(productReceipt.productID);
                    Debug.Log(productReceipt.purchaseDate);
                    Debug.Log(productReceipt.transactionID);
                    
                    // The as casts return null for the other store's receipt type, so only the
                    // block for the matching store logs anything.
                    GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
                    if (null != google) {
                        Debug.Log(google.purchaseState);
                        Debug.Log(google.purchaseToken);
                    }

                    AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
                    if (null != apple)
                    {
                        Debug.Log(apple.originalTransactionIdentifier);
                        Debug.Log(apple.subscriptionExpirationDate);
                        Debug.Log(apple.cancellationDate);
                        Debug.Log(apple.quantity);
                    }
                }
            }
            catch (IAPSecurityException)
            {
                // An invalid receipt returns Complete without calling Success, so the transaction
                // is closed, no reward is granted and IAP_State is not changed.
                Debug.Log("Invalid receipt, not unlocking content");
                return PurchaseProcessingResult.Complete;
            }
        }



		// A consumable product has been purchased by this user.
		if(String.Equals(args.purchasedProduct.definition.id, consumable_01, StringComparison.Ordinal))
		{
			// Each branch compares definition.id ordinally with the generic id, so a Mac purchase
			// of "footyball_cash_10_million_mac" still matches consumable_01 here.
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (consumable_01);
		}
		// A consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, consumable_02, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (consumable_02);
		}

		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_00, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Non-consumables land here both on first purchase and on restore, so Success can run
			// again for an item that is already unlocked; unlockItem only sets flags, so this
			// repeats harmlessly.
			Success (non_consumable_00);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_01, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_01);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_02, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_02);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_03, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_03);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_04, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_04);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_05, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_05);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_06, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_06);
		}
		// A non-consumable product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, non_consumable_07, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Success (non_consumable_07);
		}

		// A subscription product has been purchased by this user.
		else if(String.Equals(args.purchasedProduct.definition.id, subscription, StringComparison.Ordinal))
		{
			// Only logged; IAP_State stays as it was.
			Debug.Log(string.Format("UnityIAP.ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Or ... an unknown product has been purchased by this user.
		else
		{
			// An unrecognized id is logged and still returned as Complete.
			Debug.Log(string.Format("UnityIAP. ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Return a flag indicating whether this product has completely been received, or if the application needs to be reminded of this purchase at next app launch.
		return PurchaseProcessingResult.Complete;
	}
	
	/// <summary>
	/// Converts each library failure reason into a matching FAIL state, which ends ResponseWait's
	/// waiting branch and picks the message shown.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// storeSpecificId is logged, so on the Mac store it shows the id with "_mac" appended.
		Debug_Log.Out(string.Format("UnityIAP.OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason), 5, null, Debug_Log_Color.ORANGE, false);
		
		if(failureReason == PurchaseFailureReason.PurchasingUnavailable) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_PURCHASING_UNAVAILABLE;
		}
        else if(failureReason == PurchaseFailureReason.ExistingPurchasePending) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_EXISTING_PURCHASE_PENDING;
        }
        else if(failureReason == PurchaseFailureReason.ProductUnavailable) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_PRODUCT_UNAVAILABLE;
        }
        else if(failureReason == PurchaseFailureReason.SignatureInvalid) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_SIGNATURE_INVALID;
        }
        else if(failureReason == PurchaseFailureReason.UserCancelled) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_USER_CANCELLED;
        }
        else if(failureReason == PurchaseFailureReason.PaymentDeclined) {
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_PAYMENT_DECLINED;
        }
        else {
			// Any reason not listed above ends up as FAIL_UNKNOWN, which ResponseWait shows with
			// the unknown-failure text.
			Game_GlobalVar.IAP_State = s_IAP_State.FAIL_UNKNOWN;
        }

	}

	#endregion Purchase Callbacks




	/// <summary>
	/// With Game_GlobalVar.debug set, the store is skipped and Success grants the reward at once;
	/// otherwise BuyProductID starts a real purchase.
	/// </summary>
	public void OnClick_BuyConsumable_01()
	{
		if (Game_GlobalVar.debug) {
			Success(consumable_01);
		}
		else {
			BuyProductID(consumable_01);
		}
	}

	public void OnClick_BuyConsumable_02()
	{
		if (Game_GlobalVar.debug) {
			Success(consumable_02);
		}
		else {
			BuyProductID(consumable_02);
		}
	}
	
	/// <summary>
	/// Same debug bypass pattern as the consumable handlers; non_consumable_00 grants index 0 in
	/// unlockItem.
	/// </summary>
	public void OnClick_BuyNonConsumable_00()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_00);
		}
		else {
			BuyProductID(non_consumable_00);
		}
	}

	public void OnClick_BuyNonConsumable_01()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_01);
		}
		else {
			BuyProductID(non_consumable_01);
		}
	}

	public void OnClick_BuyNonConsumable_02()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_02);
		}
		else {
			BuyProductID(non_consumable_02);
		}
	}

	public void OnClick_BuyNonConsumable_03()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_03);
		}
		else {
			BuyProductID(non_consumable_03);
		}
	}
	
	public void OnClick_BuyNonConsumable_04()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_04);
		}
		else {
			BuyProductID(non_consumable_04);
		}
	}
	
	public void OnClick_BuyNonConsumable_05()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_05);
		}
		else {
			BuyProductID(non_consumable_05);
		}
	}
	
	public void OnClick_BuyNonConsumable_06()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_06);
		}
		else {
			BuyProductID(non_consumable_06);
		}
	}

	public void OnClick_BuyNonConsumable_07()
	{
		if (Game_GlobalVar.debug) {
			Success(non_consumable_07);
		}
		else {
			BuyProductID(non_consumable_07);
		}
	}

	/// <summary>
	/// Unlike the other purchase handlers, there is no debug bypass here.
	/// </summary>
	public void OnClick_BuySubscription()
	{
		BuyProductID(subscription);
	}

	/// <summary>
	/// Restore has no debug bypass either, so in debug mode it still needs the library to be
	/// initialized.
	/// </summary>
	public void OnClick_RestorePurchases()
	{
		RestorePurchases();
	}
	
	
	
	/// <summary>
	/// Returns display text for a shop item. In debug mode every item shows the free text; without
	/// a controller every item shows the purchasing-unavailable text; otherwise it reads the
	/// store's localized price. Values with no branch, such as RESTORE_PURCHASES, get the
	/// product-unavailable text.
	/// </summary>
	public string GetPrice(s_IAP iap)
	{
		if (Game_GlobalVar.debug) {
			return Strings.getString("S_Free");
		}
		
		
		if (m_StoreController == null) {
			return Strings.getString("S_IAP_PurchasingUnavailable");
		}

		else if (iap == s_IAP.CASH_10_MILLION) {
			// The lookup uses the generic id, so on the Mac store this returns the price of the
			// "_mac" product registered for it.
			return m_StoreController.products.WithID(consumable_01).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.CASH_100_MILLION) {
			return m_StoreController.products.WithID(consumable_02).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.REMOVE_ADS) {
			return m_StoreController.products.WithID(non_consumable_00).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_ENGLAND) {
			return m_StoreController.products.WithID(non_consumable_01).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_SPAIN) {
			return m_StoreController.products.WithID(non_consumable_02).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_GERMANY) {
			return m_StoreController.products.WithID(non_consumable_03).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_ITALY) {
			return m_StoreController.products.WithID(non_consumable_04).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_FRANCE) {
			return m_StoreController.products.WithID(non_consumable_05).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_USA) {
			return m_StoreController.products.WithID(non_consumable_06).metadata.localizedPriceString;
		}

		else if (iap == s_IAP.LEAGUES_CHINA) {
			return m_StoreController.products.WithID(non_consumable_07).metadata.localizedPriceString;
		}

		return Strings.getString("S_IAP_ProductUnavailable");
		
		
	}

	
	/// <summary>
	/// A static state machine on Game_GlobalVar.IAP_State: states with a numeric value at or below
	/// zero return at once, RESPONSE_WAITING_INIT starts the purchase, RESPONSE_WAITING keeps
	/// adding Time.deltaTime to the timer, and any other state is treated as a finished result. In
	/// debug mode the OnClick handler calls Success immediately, so by the next call the state is
	/// already a SUCCESS state.
	/// </summary>
	public static void ResponseWait()
	{
		
		// Enum values are compared by their underlying number here.
		if (Game_GlobalVar.IAP_State <= 0) {
			return;
		}
		
		else if (Game_GlobalVar.IAP_State == s_IAP_State.RESPONSE_WAITING_INIT) {
			// reset 
			Game_GlobalVar.IAP_State = s_IAP_State.RESPONSE_WAITING;
			// The state is moved to RESPONSE_WAITING before the purchase starts, so that any
			// result set during the call below is not overwritten.
			Game_GlobalVar.IAP_ReponseTimer = 0f;
			Game_GlobalVar.IAP_ReloadShopScreen = true;
			// The server screen stays visible until the result branch turns it off.
			GUI_Manager.gui_Screen_Server.gameObject.SetActive (true);		// turn on iap server screen

			// purchase item
			if (Soccer.selectedIAP == s_IAP.REMOVE_ADS) {
				// Every cash and league item is dispatched through Soccer.soccer.IAPUnity; a
				// selectedIAP with no branch starts nothing and leaves the state at
				// RESPONSE_WAITING.
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_00();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_ENGLAND) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_01();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_SPAIN) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_02();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_GERMANY) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_03();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_ITALY) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_04();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_FRANCE) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_05();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_USA) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_06();
			} else if (Soccer.selectedIAP == s_IAP.LEAGUES_CHINA) {
				Soccer.soccer.IAPUnity.OnClick_BuyNonConsumable_07();

			} else if (Soccer.selectedIAP == s_IAP.CASH_10_MILLION) {
				Soccer.soccer.IAPUnity.OnClick_BuyConsumable_01();
			} else if (Soccer.selectedIAP == s_IAP.CASH_100_MILLION) {
				Soccer.soccer.IAPUnity.OnClick_BuyConsumable_02();
				
			
			} else if (Soccer.selectedIAP == s_IAP.RESTORE_PURCHASES) {
				// Restore also goes through this path, so its result states are shown by the same
				// message code below.
				Soccer.soccer.IAPUnity.OnClick_RestorePurchases();
			}
			
		}
		
		else if (Game_GlobalVar.IAP_State == s_IAP_State.RESPONSE_WAITING) {
			// timer
			Game_GlobalVar.IAP_ReponseTimer += Time.deltaTime;

		}
		
		else {
			// turn off screen
			GUI_Manager.gui_Screen_Server.gameObject.SetActive (false);
			
			// debug
			Debug_Log.Out("UnityIAP.ResponseWait: waited for response from IAP server for = " + Game_GlobalVar.IAP_ReponseTimer, 3, null, Debug_Log_Color.NONE, false);
			
			// reload the shop screen
			if (Game_GlobalVar.IAP_ReloadShopScreen) {
				// IAP_ReloadShopScreen is set to true when the purchase starts, so the shop is
				// rebuilt with the new prices and unlocks unless the flag was cleared.
				GUI_Manager.screen_Shop();
			}
			
			// unlockItem writes its flags to Soccer.saveSettings, so saving here stores unlocks
			// granted during the wait.
			Soccer.saveSettings.Save(Save_Settings.path);
			Soccer.saveData.Save(Save_Data.path);
			
			// Clearing the selection makes sure a later RESPONSE_WAITING_INIT cannot repeat this
			// purchase.
			Soccer.selectedIAP = s_IAP.NONE;

			// hide menu
			GUI_Manager.GUIDialogBox_Purchase_Move.Move(false, 0f, 0.5f);
			
			
			// show message and exit
			if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_CASH_10_MILLION) {
				// Each SUCCESS state pairs the shared success heading with an item-specific
				// string; only the two cash purchases also play the purchase sound.
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_CashMillion10");
				AudioManager.playSound(AudioManager.soundFX_GUI_purchase);
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_CASH_100_MILLION) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_CashMillion100");
				AudioManager.playSound(AudioManager.soundFX_GUI_purchase);
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_REMOVE_ADS) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_RemoveAds");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_ENGLAND) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesEngland");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_SPAIN) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesSpain");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_GERMANY) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesGermany");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_ITALY) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesItaly");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_FRANCE) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesFrance");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_USA) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesUSA");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_LEAGUES_CHINA) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_LeaguesChina");
			}
			// fail
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_PURCHASING_UNAVAILABLE) {
				// Each FAIL state pairs the shared failure heading with a reason string; these
				// states come from OnPurchaseFailed, RestorePurchases or code that sets IAP_State
				// elsewhere.
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_PurchasingUnavailable");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_EXISTING_PURCHASE_PENDING) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_ExistingPurchasePending");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_PRODUCT_UNAVAILABLE) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_ProductUnavailable");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_SIGNATURE_INVALID) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_SignatureInvalid");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_USER_CANCELLED) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_UserCancelled");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_PAYMENT_DECLINED) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_PaymentDeclined");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_DUPLICATE_TRANSACTION) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_DuplicateTransaction");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.SUCCESS_RESTORE_PURCHASES) {
                // A successful restore request is shown with the success heading even though the
                // items themselves arrive separately through ProcessPurchase.
                GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseSuccess") + "\n\n" + Strings.getString("S_IAP_RestoringPurchases");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_RESTORE_NOT_INITIALIZED) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_RestoreNotInitialized");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_RESTORE_NOT_SUPPORTED) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_RestoreNotSupported");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_NOT_ENOUGH_MONEY) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_NotEnoughMoney");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_NOT_ONLINE) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_NotOnline");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_SYSTEM_DOWN) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_SystemDown");
			}
			else if (Game_GlobalVar.IAP_State == s_IAP_State.FAIL_NOT_IMPLEMENTED) {
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_NotImplemented");
			}
			else {
				// Any state not matched above, including FAIL_UNKNOWN from OnPurchaseFailed, shows
				// the unknown-failure text.
				GUI_Manager.Message_Warning_Text.text = Strings.getString("S_IAP_PurchaseFail") + "\n\n" + Strings.getString("S_IAP_Unknown");
			}
			
			
			// The message is shown after all state handling, with whichever text was chosen above.
			GUI_Manager.Message_Warning_Move.Move(true, 0f, 0.5f);
			GUI_Manager.Message_Warning_Move.WaitThenExit(1f);
			
			// reset
			Game_GlobalVar.IAP_State = s_IAP_State.NONE;
			// The timer and reload flag are cleared with the state, so a later purchase starts
			// from zero and does not reload the shop unless it sets the flag itself.
			Game_GlobalVar.IAP_ReponseTimer = 0f;
			Game_GlobalVar.IAP_ReloadShopScreen = false;
			
		}
		
		
	}





	/// <summary>
	/// Maps a generic product id to its SUCCESS state and reward. The == comparison on strings
	/// compares their contents, and an id with no branch, such as the subscription, changes
	/// nothing. It is called from ProcessPurchase and directly by the debug OnClick handlers.
	/// </summary>
	private static void Success (string productId)
	{
		if (productId == consumable_01) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_CASH_10_MILLION;
			// The amounts are plain ints: 100,000,000 for consumable_02 is well below int.MaxValue
			// of 2,147,483,647.
			updateCoins(10000000);
		}
		else if (productId == consumable_02) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_CASH_100_MILLION;
			updateCoins(100000000);
		}

		else if (productId == non_consumable_00) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_REMOVE_ADS;
			// Non-consumable indices follow the id suffixes, 00 through 07, and match the branches
			// in unlockItem.
			unlockItem(0);
		}
		else if (productId == non_consumable_01) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_ENGLAND;
			unlockItem(1);
		}
		else if (productId == non_consumable_02) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_SPAIN;
			unlockItem(2);
		}
		else if (productId == non_consumable_03) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_GERMANY;
			unlockItem(3);
		}
		else if (productId == non_consumable_04) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_ITALY;
			unlockItem(4);
		}
		else if (productId == non_consumable_05) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_FRANCE;
			unlockItem(5);
		}
		else if (productId == non_consumable_06) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_USA;
			unlockItem(6);
		}
		else if (productId == non_consumable_07) {
			Game_GlobalVar.IAP_State = s_IAP_State.SUCCESS_LEAGUES_CHINA;
			unlockItem(7);
		}
	}
	
	









	/// <summary>
	/// Both references are set together in OnInitialized, so checking both only guards against a
	/// half-set pair.
	/// </summary>
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}






	
	
	/// <summary>
	/// Forwards the amount to Game_GlobalFunc.Cash_IAP and logs it; the default of 0 adds nothing.
	/// </summary>
	public static void updateCoins(int addCoins = 0)
	{
		Game_GlobalFunc.Cash_IAP(addCoins);
		
		// debug
		Debug_Log.Out("UnityIAP.updateCoins: cash purchased = " + addCoins, 3, null, Debug_Log_Color.GREEN, false);
	}
	
	/// <summary>
	/// Index 0 sets the remove-ads flag to true and indices 1 to 7 set a league flag to 1; any
	/// other value only logs in red. These writes go to Soccer.saveSettings and are persisted by
	/// ResponseWait's save, not here.
	/// </summary>
	public static void unlockItem(int itemNum = 0)
	{
		// remove ads
		if (itemNum == 0) {
			// Remove ads is a bool flag, while the league settings below are ints set to 1.
			Soccer.saveSettings.setting_Remove_Ads = true;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}
		
		// league england
		else if (itemNum == 1) {
			Soccer.saveSettings.setting_League_English = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}
		
		// league spain
		else if (itemNum == 2) {
			Soccer.saveSettings.setting_League_Spain = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}
		
		// league germany
		else if (itemNum == 3) {
			Soccer.saveSettings.setting_League_Germany = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}

		// league italy
		else if (itemNum == 4) {
			Soccer.saveSettings.setting_League_Italy = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}

		// league france
		else if (itemNum == 5) {
			Soccer.saveSettings.setting_League_France = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}

		// league usa
		else if (itemNum == 6) {
			Soccer.saveSettings.setting_League_USA = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}

		// league china
		else if (itemNum == 7) {
			Soccer.saveSettings.setting_League_China = 1;
			
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item purchased = " + itemNum, 3, null, Debug_Log_Color.GREEN, false);
		}







		else {
			// debug
			Debug_Log.Out("UnityIAP.unlockItem: item not found, itemNum = " + itemNum, 3, null, Debug_Log_Color.RED, false);
		}
		
	}




	
}
