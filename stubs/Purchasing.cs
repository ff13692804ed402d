// Stand-in for the billing service (UnityEngine.Purchasing), which can't be had here. It answers
// unpaid: a purchase it is asked for always fails. Only a test's own ProcessPurchase call, with
// PurchaseEventArgs it builds, stands for a paid one.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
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
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    /// <summary>A product's id in each store.</summary>
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> StoreIds = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string Store in stores)
            {
                StoreIds[Store] = id;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return StoreIds.GetEnumerator();
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }

        public ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }

        public Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> All = new List<Product>();

        public Product WithID(string id)
        {
            return All.Find(p => p.definition.id == id);
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection Products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules are ignored here; Unity IAP uses them to choose the stores.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type and store IDs are dropped; every product is kept only under its own
            // id and is always availableToPurchase.
            Products.All.Add(new Product(new ProductDefinition(id)));
            return this;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once with a store holding the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called before Initialize returns; Unity IAP reports initialization
            // later, asynchronously, and may call OnInitializeFailed instead, which this stub
            // never does.
            listener.OnInitialized(new StoreController { Listener = listener, Products = builder.Products }, new ExtensionProvider());
        }

        class ExtensionProvider : IExtensionProvider
        {
        }

        class StoreController : IStoreController
        {
            public IStoreListener Listener;
            public ProductCollection Products;

            public ProductCollection products { get { return Products; } }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: " + product.definition.id + " not paid");
                Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
