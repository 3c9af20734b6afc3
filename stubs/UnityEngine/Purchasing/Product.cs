// Unity IAP stand-in that never takes payment: products, their definitions and prices, and the purchase event.

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A product's identity in the catalogue.
    /// </summary>
    public class ProductDefinition
    {
        /// <summary>
        /// Makes a definition with the given id and type.
        /// </summary>
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        /// <summary>The product's id.</summary>
        public string id { get; private set; }

        /// <summary>How the product is bought.</summary>
        public ProductType type { get; private set; }
    }

    /// <summary>
    /// What the store tells about a product's price.
    /// </summary>
    public class ProductMetadata
    {
        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        /// <summary>The price with its currency, as shown to the player.</summary>
        public string localizedPriceString { get; private set; }
    }

    /// <summary>
    /// A product of the store. Nothing is ever bought here, so transactionID and receipt stay null.
    /// </summary>
    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        /// <summary>The product's id and type.</summary>
        public ProductDefinition definition { get; private set; }

        /// <summary>The product's price.</summary>
        public ProductMetadata metadata { get; private set; }

        /// <summary>Whether the store offers the product: always true here.</summary>
        public bool availableToPurchase
        {
            get { return true; }
        }

        /// <summary>The id of the product's last purchase: always null here.</summary>
        public string transactionID
        {
            get { return null; }
        }

        /// <summary>The receipt of the product's last purchase: always null here.</summary>
        public string receipt
        {
            get { return null; }
        }
    }

    /// <summary>
    /// A paid purchase handed to ProcessPurchase; this stand-in never makes one.
    /// </summary>
    public class PurchaseEventArgs
    {
        private PurchaseEventArgs()
        {
        }

        /// <summary>The product bought.</summary>
        public Product purchasedProduct { get; private set; }
    }
}
