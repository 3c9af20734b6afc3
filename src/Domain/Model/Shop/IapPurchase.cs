/*
 * Captures a completed in-app purchase: the transaction id, the product id and a payload taken
 * from the store receipt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Domain.Model.Shop
{
    public class IapPurchase
    {
        public readonly string TransactionId;
        public readonly string ProductId;
        public readonly string Payload;

        public IapPurchase(string transactionId, string productId, string receipt)
        {
            // All three strings must be non-empty; each failed check throws ArgumentException.
            if (String.IsNullOrEmpty(transactionId))
                throw new ArgumentException(nameof(transactionId));
            if (String.IsNullOrEmpty(productId))
                throw new ArgumentException(nameof(productId));
            if (String.IsNullOrEmpty(receipt))
                throw new ArgumentException("payload");

            TransactionId = transactionId;
            ProductId = productId;

            var payload = receipt;
            // On Android the receipt is parsed as JSON with MiniJson and only its Payload field is
            // kept; on other platforms the whole receipt becomes the payload. An Android receipt
            // that is not a JSON object with a string Payload field throws here.
            if (Application.platform == RuntimePlatform.Android)
            {
                var temp = (Dictionary<string, object>)MiniJson.JsonDecode(receipt);
                payload = (string)(temp["Payload"]);
            }

            Payload = payload;
        }
    }
}
