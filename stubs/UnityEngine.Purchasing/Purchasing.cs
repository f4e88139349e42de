// Stand-in for the Unity purchase package (UnityEngine.Purchasing and its Security part): a store
// that answers unpaid. Initialize reports the products added; every purchase, bought or restored
// through the codeless listener, ends in the listener's OnPurchaseFailed with PaymentDeclined,
// unless a test sets UnityPurchasing.answer itself. The receipt validator holds no key and refuses
// every receipt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, DuplicateTransaction }
    public enum InitializationFailureReason { }
    public enum PurchaseProcessingResult { Complete }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public string receipt, transactionID;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store's answer to every purchase: unpaid. Only a test sets another.</summary>
        public static PurchaseFailureReason answer = PurchaseFailureReason.PaymentDeclined;
        internal static Store store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new Store(listener, builder.products);
            // Unity's Initialize answers later, asynchronously; this stub calls OnInitialized at
            // once, with the store as both controller and extension provider.
            listener.OnInitialized(store, store);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        public Store(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: " + product.definition.id + " not paid: " + UnityPurchasing.answer);
            // Unlike a real store, every purchase fails here with the current answer, and
            // ProcessPurchase is never called.
            listener.OnPurchaseFailed(product, UnityPurchasing.answer);
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        /// <summary>
        /// This restore reaches no store and always reports false.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }

    public class CodelessIAPStoreListener
    {
        public static CodelessIAPStoreListener Instance => new CodelessIAPStoreListener();

        public void InitiatePurchase(string productId)
        {
            Store store = UnityPurchasing.store;
            if (store == null) Debug.Log("Store: not initialized");
            else store.InitiatePurchase(store.products.WithID(productId));
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>
        /// Unity's validator checks the receipt; this one throws for any receipt.
        /// </summary>
        public IPurchaseReceipt[] Validate(string receipt) => throw new IAPSecurityException("No key: receipt refused");
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }
}
