// Stand-in for Unity IAP (UnityEngine.Purchasing) and the phone's billing service behind it: a
// plain stand-in written from the calls of the game's IAP class, in the shape of Unity IAP's
// API but only the members IAP uses. The billing service answers UNPAID: every purchase fails
// (PaymentDeclined) and no product is owned, so nothing is restored. Only a test's own call
// sets StandInStore.Pays = true; then every purchase is paid and the account owns every
// non-consumable product. Purchases are recorded as "purchase: PRODUCT paid" or
// "purchase: PRODUCT failed".
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The stand-in billing service's one switch. Nothing in the game, the scenes or the player
    /// sets it; only tests do.
    /// </summary>
    public static class StandInStore
    {
        /// <summary>
        /// false (the default): purchases fail and nothing is owned. true: purchases are paid and
        /// every non-consumable product is owned.
        /// </summary>
        public static bool Pays { get; set; }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }

        public bool availableToPurchase
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the account owns this product: a non-consumable one, when the store pays.
        /// </summary>
        public bool hasReceipt
        {
            get { return definition.type == ProductType.NonConsumable && StandInStore.Pays; }
        }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal void Add(Product product)
        {
            all.Add(product);
        }

        /// <summary>
        /// The product with this id, or null.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        private static StandardPurchasingModule module;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (module == null)
            {
                module = new StandardPurchasingModule();
            }
            return module;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Connects to the (stand-in) billing service; it is always there, so the listener is
        /// told at once that the store is ready.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInController controller = new StandInController(listener);
            foreach (ProductDefinition definition in builder.definitions)
            {
                controller.products.Add(new Product(definition));
            }
            listener.OnInitialized(controller, new StandInExtensions());
        }
    }

    internal class StandInController : IStoreController
    {
        private readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInController(IStoreListener listener)
        {
            this.listener = listener;
            products = new ProductCollection();
        }

        /// <summary>
        /// The payment sheet answers at once: paid only when the store pays.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (StandInStore.Pays)
            {
                Host.Report("purchase: " + product.definition.id + " paid");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
            {
                Host.Report("purchase: " + product.definition.id + " failed");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    internal class StandInExtensions : IExtensionProvider
    {
    }
}
