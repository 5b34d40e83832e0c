// Stand-in for the Unity engine: Unity IAP (UnityEngine.Purchasing). A BILLING STAND-IN: no store is reached and nothing is
// ever charged. Initialization succeeds with the configured products (each priced like the engine's fake store, "$0.01" USD);
// InitiatePurchase answers unpaid: the listener gets OnPurchaseFailed(product, PurchasingUnavailable).
// Only a test's own call to StandInStore.PayNextPurchase(productId) makes the next purchase of that product succeed
// (ProcessPurchase with a stand-in receipt that carries no valid signature).
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable = 0, NonConsumable = 1, Subscription = 2 }

    public enum PurchaseProcessingResult { Complete = 0, Pending = 1 }

    public enum InitializationFailureReason { PurchasingUnavailable = 0, NoProductsAvailable = 1, AppNotKnown = 2 }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable = 0, ExistingPurchasePending = 1, ProductUnavailable = 2, SignatureInvalid = 3,
        UserCancelled = 4, PaymentDeclined = 5, DuplicateTransaction = 6, Unknown = 7,
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        /// <summary>
        /// The type argument is dropped in this stub, whereas Unity's ProductDefinition keeps it as
        /// its type property.
        /// </summary>
        public ProductDefinition(string id, ProductType type) { this.id = id; }

        public string id { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }

        // The store's receipt of the last purchase, null while none was made.
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> m_Products;

        internal ProductCollection(List<Product> products) { m_Products = products; }

        public Product[] all { get { return m_Products.ToArray(); } }

        public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return s_Instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        readonly StandInGooglePlayConfiguration m_GooglePlay = new StandInGooglePlayConfiguration();

        ConfigurationBuilder() { }

        /// <summary>
        /// Both module arguments are ignored in this stub, whereas in Unity IAP the modules supply
        /// the store implementations that the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        // A product id given twice is kept once.
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!m_Products.Exists(p => p.id == id)) m_Products.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            if (m_GooglePlay is T t) return t;
            throw new ArgumentException("No binding for " + typeof(T).Name);
        }

        sealed class StandInGooglePlayConfiguration : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key) { }
        }
    }

    public static class UnityPurchasing
    {
        // Reports OnInitialized with the configured products, before it returns.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.m_Products)
                products.Add(new Product(d, new ProductMetadata("$0.01", "USD", 0.01m)));
            StandInStore store = new StandInStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }

    // The stand-in store: the controller and extension provider handed to the listener.
    public sealed class StandInStore : IStoreController, IExtensionProvider
    {
        static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly HashSet<string> s_PayNext = new HashSet<string>();
        static int s_Orders;

        readonly IStoreListener m_Listener;
        readonly ProductCollection m_Products;

        internal StandInStore(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            m_Products = products;
        }

        // TEST HOOK - only tests may call this. The next purchase of productId succeeds (once).
        public static void PayNextPurchase(string productId) { lock (s_PayNext) s_PayNext.Add(productId); }

        public ProductCollection products { get { return m_Products; } }

        // Unpaid unless a test paid for it: OnPurchaseFailed(PurchasingUnavailable); an unknown id gives ProductUnavailable.
        public void InitiatePurchase(string productId)
        {
            Product product = m_Products.WithID(productId);
            if (product == null)
            {
                m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable), null), PurchaseFailureReason.ProductUnavailable);
                return;
            }
            bool paid;
            lock (s_PayNext) paid = s_PayNext.Remove(productId);
            if (!paid)
            {
                m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            product.receipt = Receipt(productId);
            // The listener's return value is ignored here. In Unity IAP, returning Pending leaves
            // the transaction open until ConfirmPendingPurchase is called, and only Complete
            // finishes it.
            m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        // The engine's receipt layout: Store, TransactionID and a Payload holding the purchase json and a signature (empty here).
        static string Receipt(string productId)
        {
            string orderId = "STAND-IN." + (++s_Orders).ToString("D4");
            string json = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "orderId", orderId },
                { "productId", productId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "purchaseState", 0 },
                { "purchaseToken", orderId },
            }, s_Json);
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } }, s_Json);
            return JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", orderId }, { "Payload", payload } }, s_Json);
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }
}
