/*
 * Presents the shop: once turbo product initialization emits, it turns the shop service's chest,
 * coin and special-offer products into view models, keeps them in _products and hands each group
 * to the view. Buying either spends coins and subscribes to that result, or starts a market
 * purchase whose results arrive through the purchase stream subscribed in AttachView. Info
 * requests open a coin or chest popup built from the product, the player's coins and the chest
 * definition for the player's current arena. AttachView sets up the subscription that DetachView
 * disposes, so the two must be called in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain.Model;
using Domain.Model.Chest;
using Assets.Scripts.Domain.Repository;
using Domain.Service.Iap;
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using Domain.Model.Shop;
using Domain.Service;
using Ui.Models;
using UniRx;

namespace Ui.Screens.Shop
{
    public class ShopPresenter : BasePresenter<IShopView>
    {
        /// <summary>
        /// Every model shown by InitializeProducts; BuyProduct and ShowInfo find products here by
        /// id, so they need InitializeProducts to have run.
        /// </summary>
        private readonly List<ShopProductModel> _products;
        
        private readonly IShopService _shopService;
        private readonly IChestService _chestService;
        private readonly ILocalizationManager _localizationManager;
        private readonly IPlayerRepository _playerRepository;
        private readonly IArenaRepository _arenaRepository;

        private IDisposable _subscription;
        
        public ShopPresenter(IShopService shopService, IChestService chestService, 
            ILocalizationManager localizationManager, IPlayerRepository playerRepository,
            IArenaRepository arenaRepository)
        {
            _products = new List<ShopProductModel>();
            _shopService = shopService;
            _chestService = chestService;
            _localizationManager = localizationManager;
            _playerRepository = playerRepository;
            _arenaRepository = arenaRepository;
        }

        public void AttachView(IShopView view)
        {
            base.AttachView(view);
            AttachIapHandlers();
            // Products are built only after InitializeTurboProduct emits; until then GetProduct
            // finds nothing.
            _shopService.InitializeTurboProduct().Subscribe(result => {
                InitializeProducts();
            });
        }
        public void DetachView()
        {
            base.DetachView();
            DettachIapHandlers();
        }

        private void InitializeProducts()
        {
            // The IAP list is fetched once and shared by all three groups, both for filtering and
            // for localized market prices.
            var iapProducts = _shopService.GetIapProducts();
        
            var chestProducts = _shopService.GetProducts(ShopProductGroup.Chest);
            var chestProductsModel = ProductsToModels(chestProducts, iapProducts);
            _products.AddRange(chestProductsModel);
            GetView().ShowChestProducts(chestProductsModel);
        
            var coinProducts = _shopService.GetProducts(ShopProductGroup.Coin);
            var coinProductsModel = ProductsToModels(coinProducts, iapProducts);
            _products.AddRange(coinProductsModel);
            GetView().ShowCoinProducts(coinProductsModel);

            var specialOfferProducts = _shopService.GetProducts(ShopProductGroup.SpecialOffer);
            var specialOfferProductsModel = ProductsToModels(specialOfferProducts, iapProducts);
            _products.AddRange(specialOfferProductsModel);
            GetView().ShowSpecialOfferProducts(specialOfferProductsModel);
        }

        public void BuyProduct(string productId)
        {
            DLog.InfoFormat("Buying item {0}", productId);
            
            var product = GetProduct(productId);
            // Only Currency and Market products pass FilterInvalidProducts, so these two branches
            // cover every product in _products.
            if (product.CostType == CostType.Currency)
            {
                BuyWithCoins(product);
            }
            else if (product.CostType == CostType.Market)
            {
                BuyWithMoney(product);
            }
        }

        public void ShowInfo(string productId)
        {
            DLog.InfoFormat("Showing Info item {0}", productId);
            
            var product = GetProduct(productId);
            var productItem = product.Items;
            if(productItem.Count == 0) return;
            
            //Cloud or Chest
            if (productItem.Count == 1)
            {
                // A single-item product opens an info popup chosen by item type; an item that is
                // neither Coin nor Chest shows nothing.
                var item = product.Items[0];
                if(item.Type == ProductItemType.Coin)
                {
                    var coinProductData = CoinProductToViewModel(product);
                    GetView().ShowCoinsPopup(coinProductData);
                }
                else if (item.Type == ProductItemType.Chest)
                {
                    var chestProductData = ChestProducToViewModel(product);
                    GetView().ShowChestPopup(chestProductData);
                }

                return;
            }
            
            // Products with several items open no popup: asking for info starts the purchase
            // straight away.
            if (product.CostType == CostType.Market)
            {
                BuyWithMoney(product);
            }
            else if (product.CostType == CostType.Currency)
            {
                BuyWithCoins(product);
            }
        }

        private CoinProductDataModel CoinProductToViewModel(ShopProductModel product)
        {
            var item = product.Items[0];
            var productId = product.ProductId;
            // canBuy compares the player's coins with the service product's cost; see CanBuy.
            var canBuy = CanBuy(productId);

            return new CoinProductDataModel(product.CostType, product.Cost, productId, GetItemName(item.Code),
                item.Amount, canBuy);
        }
        
        private ChestProductDataModel ChestProducToViewModel(ShopProductModel product)
        {
            var productId = product.ProductId;
            var shopProduct = _shopService.GetShopProduct(productId);
            // The chest type comes from the first item's metadata on the service product, not the
            // view model; if that metadata is not ChestMetaData, this cast throws.
            var chestMetaData = (ChestMetaData) shopProduct.Items[0].ItemMetaData;
            var currentArena = GetCurrentArena();
            var chestType = chestMetaData.ChestType;
            var itemName = GetItemName(product.Items[0].Code);
            // The chest definition depends on the player's current arena, so the coin range, unit
            // count and guaranteed epic and rare units shown follow the player's rating.
            var chestDefinition = _chestService.GetChestDefinitionBy(chestType, currentArena);
            var guaranteedEpicUnits = chestDefinition.GuaranteedUnitsByRarity(RarityType.Epic);
            var guaranteedRareUnits = chestDefinition.GuaranteedUnitsByRarity(RarityType.Rare);
            var canBuy = CanBuy(productId);
            
            return new ChestProductDataModel(itemName, currentArena, chestDefinition.CoinRange.Min, 
                chestDefinition.CoinRange.Max, chestDefinition.Units, 
                guaranteedEpicUnits, guaranteedRareUnits, product.Cost, productId, 
                product.CostType, canBuy);
        }

        private ShopProductModel GetProduct(string code)
        {
            // Single throws when no product or more than one product has this id, e.g. before
            // InitializeProducts has run.
            return _products.Single(p => p.ProductId == code);
        }

        private int GetCurrentArena()
        {
            // The arena is looked up from the player's Elo rating and reported by its ordinal.
            var elo = _playerRepository.Get().EloRating;
            return _arenaRepository.GetCurrentArena(elo).Ordinal;
        }
        
        private List<ShopProductModel> ProductsToModels(List<Product> products, List<IIapProduct> iapProducts)
        {
            return products.Where(p => FilterInvalidProducts(p, iapProducts))
                .Select(p => ProductToViewModel(p, iapProducts)).ToList();
        }
        
        private bool FilterInvalidProducts(Product product, List<IIapProduct> iapProducts)
        {
            // && binds tighter than ||: Currency products always pass, while Market products pass
            // only when exactly one IAP product has the same id; SingleOrDefault throws if several
            // do.
            return product.CostType == CostType.Currency
                   || product.CostType == CostType.Market && iapProducts.SingleOrDefault(p => product.ProductId == p.ProductId) != null;
        }

        private ShopProductModel ProductToViewModel(Product product, List<IIapProduct> iapProducts)
        {
            // Market prices show the store's localized price string, and Currency prices show the
            // numeric cost as text, e.g. 500 becomes "500".
            var cost = product.CostType == CostType.Market
                ? iapProducts.Single(p => product.ProductId == p.ProductId).LocalizedPrice
                : product.Cost.ToString();

            var productItems = product.Items.Select(item => new ShopItemModel(item.Code, item.Amount, item.Type, GetItemName(item.Code))).ToList();
            return new ShopProductModel(product.CostType, cost, product.ProductId, productItems);
        }
        
        private string GetItemName(string itemCode)
        {
            // Item names are localized by key, e.g. code CHEST_GOLD looks up TID_CHEST_GOLD.
            return _localizationManager.GetText($"TID_{itemCode}");
        }

        private void BuyWithMoney(ShopProductModel product)
        {
            // No result is handled here; rewards for purchases reported by GetPurchaseObservable
            // are shown by the handler set in AttachIapHandlers.
            _shopService.BuyWithMoney(product.ProductId);
        }

        private void BuyWithCoins(ShopProductModel product)
        {
            void OnDefaultPlayerPurchaseBuyCoinProgit(PurchaseResult purchaseResult)
            {
                // The chest reward is shown before the coin reward; each does nothing when its
                // reward list is empty.
                ShowChestReward(purchaseResult);

                ShowCoinReward(purchaseResult);
            }

            _shopService.BuyWithCoins(product.ProductId).Subscribe(OnDefaultPlayerPurchaseBuyCoinProgit);
        }

        private void ShowCoinReward(PurchaseResult purchaseResult)
        {
            if (purchaseResult.CoinRewards.Count > 0)
            {
                // Only the first coin reward is shown. The previous balance assumes the stored
                // coins already include the reward: 1500 coins after a 300 reward shows a change
                // from 1200 to 1500.
                var coinReward = purchaseResult.CoinRewards[0];
                var currentBalance = _playerRepository.Get().PlayerProfile.Coins;
                var previousBalance = currentBalance - coinReward.Amount;
                GetView().ShowCoinReward(new CoinRewardDataModel(previousBalance, currentBalance));
            }
        }

        private void ShowChestReward(PurchaseResult purchaseResult)
        {
            if (purchaseResult.ChestRewards.Count > 0)
            {
                var chestReward = purchaseResult.ChestRewards[0];
                // The chest type is read from the purchased product's first item metadata and
                // combined with the current arena to find the definition.
                var shopProduct = _shopService.GetShopProduct(purchaseResult.ProductCode);
                var currentArena = GetCurrentArena();
                var chestMetaData = (ChestMetaData) shopProduct.Items[0].ItemMetaData;
                var chestType = chestMetaData.ChestType;
                var chestDefinition = _chestService.GetChestDefinitionBy(chestType,  currentArena);
                GetView().ShowChestReward(new ChestRewardDataModel(chestDefinition.ChestType, chestReward));
            }
        }
        
        private void DettachIapHandlers()
        {
            // _subscription is set only in AttachIapHandlers, so this requires AttachView to have
            // run first.
            _subscription.Dispose();
        }

        private void AttachIapHandlers()
        {
            void EnableBuyButtons()
            {
                GetView().EnableBuyButtons();
            }

            void OnDefaultPlayerPurchaseBuyCoinProgit(PurchaseResult purchaseResult)
            {
                ShowChestReward(purchaseResult);

                ShowCoinReward(purchaseResult);
            }

            // EnableBuyButtons is handed to GetPurchaseObservable as a callback; each purchase
            // result the stream emits shows its rewards as in BuyWithCoins.
            _subscription = _shopService.GetPurchaseObservable(EnableBuyButtons).Subscribe(OnDefaultPlayerPurchaseBuyCoinProgit);
        }

        public bool CanBuy(string productId)
        {
            var shopProduct = _shopService.GetShopProduct(productId);
            var coins = _playerRepository.Get().PlayerProfile.Coins;

            // Example: 250 coins against a cost of 200 returns true, and against 300 returns
            // false; equal values count as affordable.
            return coins >= shopProduct.Cost;
        }
    }
}
