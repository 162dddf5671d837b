// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that takes no money, so every purchase answers UNPAID unless a test says it was paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing;

public enum PurchaseProcessingResult
{
    Complete
}

public enum InitializationFailureReason
{
    PurchasingUnavailable
}

public enum PurchaseFailureReason
{
    PaymentDeclined,
    Unknown
}

public enum ProductType
{
    Consumable
}

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
}

public interface IExtensionProvider
{
}

public interface IStoreController
{
    void InitiatePurchase(string productId);
}

public class Product
{
    public string id;
}

public class PurchaseEventArgs
{
    public Product purchasedProduct;
}

public class StandardPurchasingModule
{
    public static StandardPurchasingModule Instance() => new();
}

public class ConfigurationBuilder
{
    internal Dictionary<string, Product> products = new();

    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new();

    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
        products[id] = new Product { id = id };
        return this;
    }
}

public static class UnityPurchasing
{
    // Only a test's own code may set this: the stand-in never takes money, so by default every purchase is declined as not paid.
    public static bool paid;

    /// <summary>
    /// Calls OnInitialized at once and never OnInitializeFailed, whereas Unity IAP initialises
    /// asynchronously and can fail.
    /// </summary>
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) => listener.OnInitialized(new Store(listener, builder.products), new Extensions());

    class Extensions : IExtensionProvider
    {
    }

    class Store(IStoreListener listener, Dictionary<string, Product> products) : IStoreController
    {
        public void InitiatePurchase(string productId)
        {
            if (!products.TryGetValue(productId, out var p))
            {
                listener.OnPurchaseFailed(new Product { id = productId }, PurchaseFailureReason.Unknown);
            }
            else if (paid)
            {
                // The returned result is ignored here, whereas Unity IAP keeps a purchase pending
                // until Complete is returned.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            }
            else
            {
                Console.WriteLine("store: purchase of " + productId + " not paid");
                listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
