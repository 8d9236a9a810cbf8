// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. It answers unpaid: the store
// can't be reached, so initializing fails, as on a phone without the store. Only a test's own call
// (TestStore) makes it reachable, with a price text for each product, and says whether purchases are paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
        UserCancelled
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public string id;
        public bool availableToPurchase;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        internal List<Product> all;

        public Product WithID(string id)
        {
            return all.Find(p => p.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    /// <summary>
    /// For tests only: Prices (product id to price text) makes the store reachable; Paid lets purchases pass.
    /// </summary>
    public static class TestStore
    {
        public static Dictionary<string, string> Prices;
        public static bool Paid;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (TestStore.Prices == null)
            {
                // The failure is reported at once, inside Initialize; Unity IAP reports
                // initialization through the listener later, after trying to reach the store.
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
                return;
            }
            var products = builder.ids.Select(id => new Product
            {
                id = id,
                availableToPurchase = TestStore.Prices.ContainsKey(id),
                metadata = new ProductMetadata { localizedPriceString = TestStore.Prices.GetValueOrDefault(id) }
            });
            listener.OnInitialized(new Store { listener = listener, products = new ProductCollection { all = products.ToList() } }, null);
        }

        class Store : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                // The answer comes at once, and the result that ProcessPurchase returns is not
                // used; Unity IAP answers after the store's purchase flow and delivers a Pending
                // purchase again later.
                if (TestStore.Paid)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
