/*
 * Purchase order body carrying the transaction id, product id and payload.
 */
using System;

namespace Data.Model.Requests
{
    [Serializable]
    public class PurchaseOrderRequest
    {
        public string transactionId;
        public string productId;
        public string payload;
    }
}
