// Unity IAP stand-in that never takes payment: the store's products.
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The store's products, looked up by id.
    /// </summary>
    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        /// <summary>Every product.</summary>
        public Product[] all { get; private set; }

        /// <summary>The product with the id, or null.</summary>
        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }
}
