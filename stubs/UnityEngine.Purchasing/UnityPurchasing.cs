// Stand-in for Unity IAP (UnityEngine.Purchasing): there is no store or payment here, so billing answers unpaid:
// initialization succeeds with the configured products, and every purchase reports OnPurchaseFailed(PaymentDeclined).
// Only a test may turn payments on (UnityPurchasing.TestOnlyAcceptPayments); then a purchase hands the listener a
// Google-Play-shaped receipt through ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    // Store-specific ids of a product: { { storeId, storeName }, ... }
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => byStore.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        internal string For(string store) => byStore.TryGetValue(store, out string id) ? id : null;
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public string receipt;
        public string transactionID;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Always takes the GooglePlay entry, or the product id when there is none; Unity
            // resolves the entry for the store the app is running on.
            products.Add(new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs?.For(GooglePlay.Name) ?? id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Test-only: when true a purchase is paid and handed to ProcessPurchase. Off by default; nothing else sets it.</summary>
        public static bool TestOnlyAcceptPayments;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            // OnInitialized is called synchronously, before Initialize returns; Unity IAP calls
            // the listener back later, once the store has answered.
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        class ExtensionProvider : IExtensionProvider { }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<Product> products;
            readonly List<Product> pending = new List<Product>();

            public StoreController(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = definitions.Select(d => new Product { definition = d }).ToList();
            }

            /// <summary>
            /// Success or failure reaches the listener before InitiatePurchase returns; in Unity
            /// IAP the result arrives later, from the store.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Product product = products.FirstOrDefault(p => p.definition.id == productId);
                if (product == null)
                {
                    Debug.Log("IAP: unknown product " + productId);
                    listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId } }, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!TestOnlyAcceptPayments)
                {
                    Debug.Log("IAP: purchase of " + productId + " declined (no billing here)");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "standin." + Guid.NewGuid().ToString("N");
                string json = new JObject { ["orderId"] = product.transactionID, ["productId"] = product.definition.storeSpecificId, ["purchaseToken"] = product.transactionID }.ToString(Formatting.None);
                string payload = new JObject { ["json"] = json, ["signature"] = "sig-" + product.transactionID }.ToString(Formatting.None);
                product.receipt = new JObject { ["Store"] = GooglePlay.Name, ["TransactionID"] = product.transactionID, ["Payload"] = payload }.ToString(Formatting.None);
                Debug.Log("IAP: purchase of " + productId + " paid (test only)");
                if (listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }) == PurchaseProcessingResult.Pending)
                    pending.Add(product);
            }

            /// <summary>
            /// Only drops the product from the local pending list; in Unity IAP this call is what
            /// finishes the transaction with the store.
            /// </summary>
            public void ConfirmPendingPurchase(Product product)
            {
                pending.Remove(product);
                Debug.Log("IAP: purchase of " + product.definition.id + " confirmed");
            }
        }
    }
}
