using UnityEngine;
using System;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
	void Start()
	{
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	/// <summary>
	/// This internal ID is mapped to a separate Google Play store ID in InitializePurchasing.
	/// </summary>
	private static string kProductIDRemoveAds = "RemoveAds";

	/// <summary>
	/// These are static, so they are shared by all instances, and Start skips initialization once a
	/// controller has been stored.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.




	// Получение информации от сервера о продуктах со всеми данными о настройках по способу оплаты на каждой платеформе
	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDRemoveAds, ProductType.NonConsumable, new IDs{ { "daa_doo_planet_express_no_ads", GooglePlay.Name} });
		UnityPurchasing.Initialize(this, builder);
	}


	/// <summary>
	/// Both references are set only in OnInitialized, so this stays false after a failed
	/// initialization.
	/// </summary>
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyRemoveAds()
	{		
		BuyProductID (kProductIDRemoveAds);
	}
	/// <summary>
	/// A non-consumable that is no longer available to purchase counts as owned. Returns false when
	/// the store is not ready or any lookup throws.
	/// </summary>
	public bool IsAdsRemoved()
	{
				
		try
		{
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(kProductIDRemoveAds);

				return !product.availableToPurchase;
			}
			return false;
		}
		catch {
			return false;
		}
				
	}

	/// <summary>
	/// A purchase starts only for a found, purchasable product; errors are swallowed, and the
	/// outcome arrives through ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{
		try
		{
			// If Purchasing has been initialized ...
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(productId);

				if (product != null && product.availableToPurchase)
				{
					m_StoreController.InitiatePurchase(product);
				}
			}
		}
		catch 
		{
		}
	}


	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			return;
		}


	}


	//  
	// --- IStoreListener
	//


	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}


	/// <summary>
	/// Every product is reported as Complete; for the ads product the flag is saved first, so it
	/// survives without the store re-sending the purchase.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
	
		if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveAds, StringComparison.Ordinal))
		{
			Managers.adMobManager.RemoveAds();
			LoadSaveManager.SaveData ();
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
	}

}
