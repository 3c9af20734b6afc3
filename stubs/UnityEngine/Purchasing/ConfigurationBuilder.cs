// Unity IAP stand-in that never takes payment: the product catalogue to start the store with.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Collects the catalogue: one entry per AddProduct call.
    /// </summary>
    public class ConfigurationBuilder
    {
        /// <summary>The products added, in order.</summary>
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>Makes an empty catalogue for the module.</summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adds a product to the catalogue.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>
    /// The default store module.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        /// <summary>The one module.</summary>
        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }
}
