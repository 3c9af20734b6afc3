/*
 * Coordinates shop purchases. A real-money purchase is started by BuyWithMoney, and its outcome
 * arrives through the stream built by GetPurchaseObservable: store errors call a callback and are
 * dropped, and each product goes to the shop repository as an IapPurchase. Each result then
 * triggers a collection refresh, reward granting and confirmation with the store. Coin purchases
 * take the same refresh and grant steps and then subtract the product's cost from the player's
 * coins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Domain.Model;
using Domain.Model.Shop;
using Domain.Repository;
using Domain.Service.Iap;
using UniRx;
using Garvotor;

namespace Domain.Service
{
    public class ShopService : IShopService
    {
        private readonly IIapService _iapService;
        private readonly IUserRepository _userRepository;
        private readonly IShopRepository _shopRepository;
        private readonly IPlayerRepository _playerRepository;
        private readonly IItemGranterService _itemGranterService;
        private readonly IPlayerUnitCollectionRepository _playerUnitCollectionRepository;

        public ShopService(IIapService iapService, IShopRepository shopRepository, IPlayerRepository playerRepository, IItemGranterService itemGranterService, IPlayerUnitCollectionRepository playerUnitCollectionRepository, IUserRepository userRepository)
        {
            _iapService = iapService;
            _shopRepository = shopRepository;
            _playerRepository = playerRepository;
            _itemGranterService = itemGranterService;
            _playerUnitCollectionRepository = playerUnitCollectionRepository;
            _userRepository = userRepository;
        }

        public IObservable<int> InitializeTurboProduct()
        {
            return _shopRepository.FetchAllProducts();
        }

        public IObservable<PurchaseResult> GetPurchaseObservable(Action onErrorAction)
        {
            // The error callback runs first, and OnError notifications are then filtered out
            // before Dematerialize, which would otherwise turn them into an error that ends the
            // subscription; later purchases keep flowing.
            return _iapService
                .PurchaseObservable
                .Do(OnErrorAction(onErrorAction))
                .Where(notification => notification.Kind != NotificationKind.OnError)
                .Dematerialize()
                .Select(PurchaseEventToPurchaseItem)
                .SelectMany(purchase => _shopRepository.BuyIapProduct(purchase))
                .Do(UpdatePlayerUnitCollection)
                .Do(ConfirmAndGrantPurchase);
        }

        private static Action<Notification<IIapProduct>> OnErrorAction(Action onErrorAction)
        {
            return notification =>
            {
                if (notification.Kind == NotificationKind.OnError)
                {
                    onErrorAction();
                }
            };
        }

        private void ConfirmAndGrantPurchase(PurchaseResult purchaseResult)
        {
            // Rewards are granted before the store is told that the purchase is confirmed.
            _itemGranterService.GrantRewardWhenBuy(purchaseResult);
            var products = _iapService.GetProducts().Select(p => p.ProductId);
            // SingleOrDefault gives null when no store product has the code and throws if it
            // matches more than one; the result is passed to ConfirmPurchase as is.
            var productId = products.SingleOrDefault(pid => pid == purchaseResult.ProductCode);
            _iapService.ConfirmPurchase(productId);
        }

        private IapPurchase PurchaseEventToPurchaseItem(IIapProduct iapProduct)
        {
            return new IapPurchase(iapProduct.TransactionId, iapProduct.ProductId, iapProduct.Receipt);
        }

        /// <summary>
        /// The side effects run for each result the repository emits, so nothing is granted or
        /// subtracted until the caller subscribes. Coins are taken after the rewards are granted,
        /// and the cost lookup throws if the product code is unknown.
        /// </summary>
        public IObservable<PurchaseResult> BuyWithCoins(string productId)
        {
            return _shopRepository.BuyProduct(productId)
                .Do(UpdatePlayerUnitCollection)
                .Do(result =>
                {
                    _itemGranterService.GrantRewardWhenBuy(result);
                    SubtractCoins(productId);
                });
        }

        /// <summary>
        /// The fetch is subscribed here and not waited on, so the purchase stream carries on before
        /// the refreshed collection arrives.
        /// </summary>
        private void UpdatePlayerUnitCollection(PurchaseResult purchaseResult)
        {
            User user = _userRepository.Get();

            _playerUnitCollectionRepository.FetchCollection(user).Subscribe(collection =>
            {
                DLog.Info("Fetch collection after purchase");
            });
        }


        private void SubtractCoins(string productId)
        {
            Product product = GetShopProduct(productId);
            _playerRepository.Get().PlayerProfile.SubtractCoins(product.Cost);
        }

        /// <summary>
        /// Only starts the store purchase; the outcome is delivered through the stream from
        /// GetPurchaseObservable.
        /// </summary>
        public void BuyWithMoney(string productId)
        {
            _iapService.BuyProduct(productId);
        }


        public List<Product> GetProducts(ShopProductGroup group)
        {
            switch (group)
            {
                case ShopProductGroup.SpecialOffer:
                    return _shopRepository.GetOfferProducts();
                case ShopProductGroup.StarterPack:
                    return _shopRepository.GetStartPackProducts();
                case ShopProductGroup.Chest:
                    return _shopRepository.GetChestProducts();
                case ShopProductGroup.Coin:
                    return _shopRepository.GetCoinProducts();
                default:
                    // Any group without a case throws rather than returning an empty list.
                    throw new ArgumentOutOfRangeException("group", group, null);
            }
        }

        public List<IIapProduct> GetIapProducts()
        {
            return _iapService.GetProducts();
        }

        public Product GetShopProduct(string productCode)
        {
            Product shopProduct = _shopRepository.GetShopProductByCode(productCode);
            // An unknown code throws, with the code in the message.
            if (shopProduct == null)
            {
                throw new Exception("Shop product not found: " + productCode);
            }

            return shopProduct;
        }
    }
}
