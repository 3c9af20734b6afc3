/*
 * Loads the shop catalogue from the REST client, sorts it into offer, chest, coin and start-pack
 * lists, and indexes every product by code; it also sends in-app and in-game purchase requests for
 * the current user. FetchAllProducts converts each product response through CreateProduct, which
 * registers the product in _allProductByCode as a side effect. Once the index holds any product,
 * later fetches return its count without another request. Before a fetch completes the lists are
 * empty and lookups by code throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Repository;
using Domain.Mapper;
using Domain.Model.Chest;
using Domain.Model.Shop;
using Domain.Repository;
using Data.Model.Requests;
using Data.Model.Responses;
using Garvotor.Json;
using UniRx;

namespace Data
{
    public class ShopRepository : IShopRepository
    {
        /// <summary>
        /// Each of the four lists is replaced as a whole on every catalogue load and stays empty
        /// until then.
        /// </summary>
        private List<Product> _offerProducts = new List<Product>();
        private List<Product> _chestProducts = new List<Product>();
        private List<Product> _coinProducts = new List<Product>();
        private List<Product> _startPackProducts = new List<Product>();

        /// <summary>
        /// Index across all four lists, filled by CreateProduct; a code appearing twice anywhere in
        /// the catalogue makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<string, Product> _allProductByCode = new Dictionary<string, Product>();

        private readonly ITurboRestClient _turboRestClient;
        private readonly IUserRepository _userRepository;

        private readonly IMapper<PurchaseResponse, PurchaseResult> _mapper;

        public ShopRepository(ITurboRestClient turboRestClient, IUserRepository userRepository,
            IMapper<PurchaseResponse, PurchaseResult> mapper)
        {
            _turboRestClient = turboRestClient;
            _userRepository = userRepository;
            _mapper = mapper;
        }

        public IObservable<int> FetchAllProducts()
        {
            var user = _userRepository.Get();
            // The cache check looks at the index, so an empty catalogue from the server leads to a
            // new request on the next call.
            return _allProductByCode.Count > 0 ? Observable.Return(_allProductByCode.Count)
                : _turboRestClient.GetAllProducts(user.UserId, user.SessionId).Select(OnAllProductReceived);
        }

        private int OnAllProductReceived(AllProductResponse allProductResponse)
        {
            // ToList makes each Select run now, so by the return below the index holds every
            // product; all four response lists must be non-null.
            _chestProducts = allProductResponse.chestProducts.Select(CreateProduct).ToList();
            _coinProducts = allProductResponse.coinsProducts.Select(CreateProduct).ToList();
            _offerProducts = allProductResponse.offerProducts.Select(CreateProduct).ToList();
            _startPackProducts = allProductResponse.startPackProducts.Select(CreateProduct).ToList();

            return _allProductByCode.Count;
        }

        private Product CreateProduct(ProductResponse productResponse)
        {
            var productCode = productResponse.code;
            // Case-insensitive parse; a currency string that names no CostType member throws
            // ArgumentException.
            var cost = (CostType)Enum.Parse(typeof(CostType), productResponse.currencyType, true);
            var cantUnits = productResponse.amount;
            var productItems = CreateItems(productResponse);
            var product = new Product(productCode, cost, cantUnits, productItems);
            _allProductByCode.Add(productCode, product);

            return product;
        }

        private List<ProductItem> CreateItems(ProductResponse productResponse)
        {
            return productResponse.itemResponses.Select(CreateItem).ToList();
        }

        private ProductItem CreateItem(ItemResponse itemResponse)
        {
            var type = EnumParser<ProductItemType>.EnumParseIgnoreCase(itemResponse.itemType);
            IItemMetaData metaData;
            // Each item's serialized JSON is read into a metadata shape chosen by its type; only
            // Coin and Chest are handled, and any other type throws.
            switch (type)
            {
                case ProductItemType.Coin:
                    var coinMetaData = JsonUtils.ToObject<CoinMetaDataResponse>(itemResponse.serializedItem);
                    metaData = new CoinMetaData(coinMetaData.amount);
                break;
                case ProductItemType.Chest:
                    var chestMetaData = JsonUtils.ToObject<ChestMetaDataResponse>(itemResponse.serializedItem);
                    var chestType = EnumParser<ChestType>.EnumParseIgnoreCase(chestMetaData.chestType);
                    metaData = new ChestMetaData(chestType);
                break;
                default:
                    throw new ArgumentException("ItemType not supported");
            }

            return new ProductItem(itemResponse.code, itemResponse.amount, type, metaData);
        }

        public Product GetShopProductByCode(string productCode)
        {
            // Dictionary indexer: an unknown code, or any code before a fetch, throws
            // KeyNotFoundException.
            return _allProductByCode[productCode];
        }

        /// <summary>
        /// The getters return the stored list objects themselves, which a later catalogue load
        /// replaces rather than changes.
        /// </summary>
        public List<Product> GetOfferProducts()
        {
            return _offerProducts;
        }

        public List<Product> GetStartPackProducts()
        {
            return _startPackProducts;
        }

        public List<Product> GetCoinProducts()
        {
            return _coinProducts;
        }

        public List<Product> GetChestProducts()
        {
            return _chestProducts;
        }

        public IObservable<PurchaseResult> BuyIapProduct(IapPurchase purchase)
        {
            var user = _userRepository.Get();
            var userId = user.UserId;
            var sessionId = user.SessionId;
            // The purchase's transaction id, payload and product id are forwarded unchanged along
            // with the current user's id and session.
            var request = new PurchaseOrderRequest()
            {
                transactionId = purchase.TransactionId,
                payload = purchase.Payload,
                productId = purchase.ProductId
            };

            return _turboRestClient.BuyIapProduct(userId, sessionId, request)
                .Select(response => _mapper.Map(response));
        }

        public IObservable<PurchaseResult> BuyProduct(string productId)
        {
            var user = _userRepository.Get();
            var userId = user.UserId;
            var sessionId = user.SessionId;
            var request = new PurchaseTurboProductRequest()
            {
                productCode = productId,
            };

            // Both purchase paths share one mapper, so in-game and in-app purchases yield the same
            // PurchaseResult shape.
            return _turboRestClient.BuyTurboProduct(userId, sessionId, request)
                .Select(response => _mapper.Map(response));
        }
    }
}
