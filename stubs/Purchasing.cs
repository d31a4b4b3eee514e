// Plain stand-in for the Unity In-App Purchasing API as called by src/ (not the SDK): the store
// takes no payment, so nothing here ever calls ProcessPurchase, and no receipt ever validates.
using System;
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
        Complete
    }

    public enum PurchaseFailureReason
    {
    }

    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; }
        public string storeSpecificId { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, string receipt)
        {
            this.definition = definition;
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; }
        public string receipt { get; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// Both module arguments are ignored in this stub, unlike Unity IAP, which uses the module
        /// to choose the store it talks to.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>The products added so far, in order.</summary>
        public IReadOnlyList<ProductDefinition> Products
        {
            get { return products.AsReadOnly(); }
        }

        /// <summary>
        /// The product type is dropped in this stub, unlike Unity IAP, whose ProductDefinition
        /// keeps the type given here.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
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
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once through listener.OnInitialized.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("Store initialized with " + builder.Products.Count + " products (no payments are taken)");
            listener.OnInitialized(new StoreController(), new ExtensionProvider());
        }

        private sealed class StoreController : IStoreController
        {
        }

        private sealed class ExtensionProvider : IExtensionProvider
        {
            private readonly AppleExtensions apple = new AppleExtensions();

            public T GetExtension<T>()
            {
                return apple is T extension ? extension : default(T);
            }
        }

        private sealed class AppleExtensions : IAppleExtensions
        {
            /// <summary>
            /// Answers true at once and restores nothing, unlike Unity IAP on Apple platforms,
            /// which passes each restored purchase to ProcessPurchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("RestoreTransactions: nothing to restore");
                if (callback != null)
                {
                    callback(true);
                }
            }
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
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        /// <summary>Always throws IAPSecurityException: no store key exists here, so no receipt is valid.</summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store key here: receipt cannot be validated");
        }
    }
}

/// <summary>Empty Google Play key data (normally generated by the receipt obfuscator).</summary>
public static class GooglePlayTangle
{
    public static byte[] Data()
    {
        return Array.Empty<byte>();
    }
}

/// <summary>Empty Apple root certificate data (normally generated by the receipt obfuscator).</summary>
public static class AppleTangle
{
    public static byte[] Data()
    {
        return Array.Empty<byte>();
    }
}
