/*
 * Sells the gem pack through Unity IAP. Awake registers one consumable product and starts
 * initialization with this object as the listener, OnInitialized keeps the store controller, and
 * ProcessPurchase credits coins to the saved data. A purchase requested before initialization
 * finishes is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager Instance;

    public int gemPackCoins = 500;

    private IStoreController storeController;

    void Awake()
    {
        Instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(GetProductIdString(IAPProductIdEnum.gemPack), ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public static string GetProductIdString(IAPProductIdEnum productId)
    {
        // gemPack becomes "satpam.gempack".
        return "satpam." + productId.ToString().ToLower();
    }

    public void BuyProductID(string productId)
    {
        if (storeController == null)
        {
            Debug.Log("store not ready: " + productId);
            return;
        }
        storeController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("store failed to start: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.id == GetProductIdString(IAPProductIdEnum.gemPack))
        {
            SaveDataManager.data.coins += gemPackCoins;
            SaveDataManager.Save();
            GameControllerScript.Instance.updateCoin();
        }
        // Complete is returned for every product, so a purchase under another id is marked
        // finished without any credit.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("purchase of " + product.id + " failed: " + reason);
    }
}
