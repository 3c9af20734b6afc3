/*
 * Request body naming the product code to buy in a purchase.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class PurchaseTurboProductRequest
    {
        
        public string productCode;
        
    }
}
