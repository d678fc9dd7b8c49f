// Stand-in for Unity IAP (UnityEngine.Purchasing) as a billing stand-in that answers unpaid:
// initialisation succeeds at once with the configured products; a purchase fails
// (OnPurchaseFailed, PurchasingUnavailable) and a restore reports false, each answered half a
// second later as a store would. Nothing here takes payment or calls ProcessPurchase; a purchased
// product and its PurchaseEventArgs can be built from outside and handed to a listener as a store
// would. Own code written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StandinPlugins;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable = 1 }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ProductUnavailable = 2
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// Store-specific ids of a product: (id, store) pairs, written as a collection initializer.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            byStore[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
        public string localizedTitle;
        public string localizedDescription;
        public string isoCurrencyCode;
    }

    public class Product
    {
        public ProductDefinition definition { get; set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products.ToArray(); }
        }

        public Product WithID(string id)
        {
            return products.Find(p => p.definition.id == id);
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store ids are ignored, so storeSpecificId stays the plain id on every store; in
            // Unity IAP the id given for the current store becomes the product's storeSpecificId.
            return AddProduct(id, type);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; set; }
    }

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
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// Initialises at once: the listener gets OnInitialized with the builder's products.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandinStoreController(listener, builder.definitions);
            // OnInitialized comes back inside this call, and OnInitializeFailed is never called;
            // Unity IAP answers later, once the store has replied, and may report failure.
            listener.OnInitialized(store, store);
        }
    }

    /// The store the stand-in talks to: it has no way to take payment.
    internal sealed class StandinStoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// Seconds the store takes to answer a purchase or a restore.
        private const float AnswerDelay = 0.5f;

        private readonly IStoreListener listener;
        private readonly ProductCollection collection;

        internal StandinStoreController(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            var products = new List<Product>();
            // Each product gets its id as its title, an empty price, description and currency, and
            // is marked available; Unity IAP fills these from the store's own listing.
            foreach (var definition in definitions)
                products.Add(new Product
                {
                    definition = definition,
                    availableToPurchase = true,
                    metadata = new ProductMetadata
                    {
                        localizedTitle = definition.id,
                        localizedDescription = "",
                        localizedPriceString = "",
                        isoCurrencyCode = ""
                    }
                });
            collection = new ProductCollection(products);
        }

        public ProductCollection products
        {
            get { return collection; }
        }

        public void InitiatePurchase(string productId)
        {
            var product = collection.WithID(productId) ?? new Product
            {
                definition = new ProductDefinition { id = productId, storeSpecificId = productId },
                metadata = new ProductMetadata()
            };
            InitiatePurchase(product);
        }

        public void InitiatePurchase(Product product)
        {
            bool known = collection.WithID(product.definition.id) != null;
            PluginClock.After(AnswerDelay, () =>
            {
                listener.OnPurchaseFailed(product, known
                    ? PurchaseFailureReason.PurchasingUnavailable : PurchaseFailureReason.ProductUnavailable);
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            PluginClock.After(AnswerDelay, () => callback(false));
        }
    }
}
