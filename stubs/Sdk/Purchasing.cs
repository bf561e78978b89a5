// Stand-in for the Unity IAP package (UnityEngine.Purchasing and .Security): the billing service
// answers unpaid. Initialize answers OnInitialized with the products the builder added; a
// purchase fails as cancelled unless test code set UnityPurchasing.PaidForTests. Apple extensions
// answer empty; MiniJson decodes real JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityStandIn;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum Result { True, False, Unsupported }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }
    public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        Dictionary<string, string> GetIntroductoryPriceDictionary();
    }
    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly Store store = new Store();
        /// <summary>
        /// The modules passed in are ignored, and every call returns a new builder with an empty
        /// product list.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { store.added.Add(new Product(new ProductDefinition(id, type))); return this; }
        public T Configure<T>() where T : IStoreConfiguration => (T)(object)store;
    }

    public static class UnityPurchasing
    {
        /// <summary>For tests only: true makes purchases paid, answered with ProcessPurchase. The game never sets it.</summary>
        public static bool PaidForTests;
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var s = builder.store;
            s.listener = listener;
            s.products = new ProductCollection(s.added.ToArray());
            // Initialization always succeeds, on the next frame: OnInitializeFailed is never
            // called, whereas the real store can report a failure there.
            Engine.NextFrame(() => listener.OnInitialized(s, s));
        }
    }

    sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration
    {
        internal readonly List<Product> added = new List<Product>();
        internal IStoreListener listener;
        public ProductCollection products { get; internal set; }
        public void InitiatePurchase(Product product)
        {
            bool paid = UnityPurchasing.PaidForTests;
            Engine.NextFrame(() =>
            {
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            });
        }
        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
        /// <summary>
        /// Answers true on the next frame without restoring anything or calling ProcessPurchase,
        /// whereas on Apple the real call replays owned purchases through ProcessPurchase.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => Engine.NextFrame(() => callback(true));
        public Dictionary<string, string> GetIntroductoryPriceDictionary() => new Dictionary<string, string>();
        /// <summary>
        /// The key is ignored.
        /// </summary>
        public void SetPublicKey(string key) { }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = storeSpecificId = id; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }
    public class ProductMetadata
    {
        public ProductMetadata(string title, string price) { localizedTitle = title; localizedPriceString = price; }
        public string localizedTitle { get; }
        public string localizedPriceString { get; }
    }
    public class Product
    {
        /// <summary>
        /// The title is the id's text after its last dot (an id of a.b.coins gives coins), and the
        /// price is always $0.99, where the real product carries the store's data.
        /// </summary>
        internal Product(ProductDefinition d) { definition = d; metadata = new ProductMetadata(d.id.Substring(d.id.LastIndexOf('.') + 1), "$0.99"); }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Every product stays purchasable and never has a receipt, even after a paid purchase,
        /// unlike the real product, which carries one for what was bought.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt => null;
    }
    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }
    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class AmazonApps { public const string Name = "AmazonAppStore"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    /// <summary>Reads a subscription from a receipt; the stand-in's products carry none, so nothing is subscribed.</summary>
    public class SubscriptionManager
    {
        readonly Product product;
        public SubscriptionManager(Product product, string intro_json) { this.product = product; }
        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo(product.definition.id);
    }
    public class SubscriptionInfo
    {
        readonly string id;
        internal SubscriptionInfo(string id) { this.id = id; }
        public string getProductId() => id;
        public DateTime getPurchaseDate() => DateTime.MinValue;
        public DateTime getExpireDate() => DateTime.MinValue;
        public Result isSubscribed() => Result.False;
        public Result isExpired() => Result.True;
        public Result isCancelled() => Result.False;
        public Result isFreeTrial() => Result.False;
        public Result isAutoRenewing() => Result.False;
        public TimeSpan getRemainingTime() => TimeSpan.Zero;
        public Result isIntroductoryPricePeriod() => Result.False;
        public string getIntroductoryPrice() => "";
        public TimeSpan getIntroductoryPricePeriod() => TimeSpan.Zero;
        public long getIntroductoryPricePeriodCycles() => 0;
    }

    /// <summary>JSON text to Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null; null when it is not JSON.</summary>
    public static class MiniJson
    {
        public static object JsonDecode(string json)
        {
            try { using var doc = JsonDocument.Parse(json); return Value(doc.RootElement); }
            catch (JsonException) { return null; }
        }
        static object Value(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Value).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.TryGetInt64(out var l) ? l : (object)e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}

namespace UnityEngine.Purchasing.Security
{
    static class NamespaceOnly { }
}
