using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases, on each scene's iap object: the two power-ups (NewUIManager2/3.PressFreeBtn)
/// and, on the Setting screen, removing ads and restoring that purchase. The result is shown
/// through BuyCallback's pop-up.
/// </summary>
public class IAP : MonoBehaviour, IStoreListener
{
    // Store product ids.
    public const string PRODUCT_SCISSOR = "prop_scissor";
    public const string PRODUCT_REFRESH = "prop_refresh";
    public const string PRODUCT_REMOVE_ADS = "remove_ads";

    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    void InitializePurchasing()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The power-ups can be bought again and again; removing ads is bought once and kept.
        builder.AddProduct(PRODUCT_SCISSOR, ProductType.Consumable);
        builder.AddProduct(PRODUCT_REFRESH, ProductType.Consumable);
        builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Buys the put-off (scissor) power-up.
    /// </summary>
    public void Buy_Scissor()
    {
        BuyProductID(PRODUCT_SCISSOR);
    }

    /// <summary>
    /// Buys the refresh power-up.
    /// </summary>
    public void Buy_Refresh()
    {
        BuyProductID(PRODUCT_REFRESH);
    }

    /// <summary>
    /// The Setting screen's ADmove button: buys the removal of ads.
    /// </summary>
    public void Buy_RemoveAds()
    {
        BuyProductID(PRODUCT_REMOVE_ADS);
    }

    /// <summary>
    /// The Setting screen's Restore button: ads are removed again when the store says the
    /// player owns the remove-ads product, otherwise the failure pop-up shows.
    /// </summary>
    public void RestorePurchases()
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(PRODUCT_REMOVE_ADS);
            if (product != null && product.hasReceipt)
            {
                Debug.Log("--restore: remove ads owned");
                BuyCallback.instance.remove_ads_success();
                return;
            }
        }
        Debug.Log("--restore: nothing to restore");
        BuyCallback.instance.remove_ads_fail();
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
                return;
            }
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
        Failed(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", productId));
        if (String.Equals(productId, PRODUCT_SCISSOR, StringComparison.Ordinal))
        {
            GlobalParameter.Instance.BuyPuyoffProp();
            BuyCallback.instance.BuySuccess();
        }
        else if (String.Equals(productId, PRODUCT_REFRESH, StringComparison.Ordinal))
        {
            GlobalParameter.Instance.BuyRefreashProp();
            BuyCallback.instance.BuySuccess();
        }
        else if (String.Equals(productId, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
        {
            BuyCallback.instance.remove_ads_success();
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
        Failed(product.definition.id);
    }

    void Failed(string productId)
    {
        if (productId == PRODUCT_REMOVE_ADS)
        {
            BuyCallback.instance.remove_ads_fail();
        }
        else
        {
            BuyCallback.instance.BuyFail();
        }
    }
}
