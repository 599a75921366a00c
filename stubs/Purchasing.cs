// Stand-in for Unity IAP (UnityEngine.Purchasing), the app store: a billing stand-in, not rebuilt.
// Purchases are declined unless a test has set StoreStandIn.paysPurchases.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; } = true;
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId => id;
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        // Null when the store has no such product
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Answers at once with the builder's products, priced as StoreStandIn says (none set: 0 and "")
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore { listener = listener };
            foreach (ProductDefinition d in builder.definitions)
            {
                StoreStandIn.prices.TryGetValue(d.id, out (decimal price, string currency) price);
                store.products.all.Add(new Product
                {
                    definition = d,
                    metadata = new ProductMetadata { localizedPrice = price.price, isoCurrencyCode = price.currency ?? "" }
                });
            }
            // Unity IAP answers later, after reaching the store, and may call OnInitializeFailed
            // instead; this call always succeeds.
            listener.OnInitialized(store, store);
        }
    }

    // The host's and tests' side of the store
    public static class StoreStandIn
    {
        // Only a test's own call sets this: then purchases are paid (ProcessPurchase); otherwise declined
        public static bool paysPurchases;

        internal static readonly Dictionary<string, (decimal, string)> prices = new Dictionary<string, (decimal, string)>();

        public static void SetPrice(string id, decimal price, string isoCurrencyCode)
        {
            prices[id] = (price, isoCurrencyCode);
        }

        internal static void Reset()
        {
            paysPurchases = false;
            prices.Clear();
        }
    }

    // The controller and extensions the stand-in hands to the listener
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        public void InitiatePurchase(Product product)
        {
            if (StoreStandIn.paysPurchases)
            {
                // The returned result is ignored, whereas Unity IAP keeps a Pending purchase and
                // delivers it again until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ext ? ext : default;
        }

        // Nothing to restore here
        public void RestoreTransactions(Action<bool> callback)
        {
            // This always reports failure, whereas Apple's restore reports success when it
            // completes, even with nothing to restore.
            callback?.Invoke(false);
        }
    }
}
