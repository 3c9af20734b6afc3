/*
 * Builds the mappers that turn server responses into game models and game models back into request
 * or response objects. Each method constructs a new mapper from the mappers or repositories it
 * receives, so composite mappers such as the chest open reward and purchase mappers reuse
 * whichever instances are passed in. Mappers that need unit definitions, the player or upgrade
 * definitions are given those repositories when they are built.
 */
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Ui.Mappers;
using Data.Mapper;
using Data.Model.Responses;
using Domain.Mapper;

namespace Injection.Module
{
    /// <summary>
    /// Builds the mappers between the server's responses and the game's models.
    /// </summary>
    public class MapperModule
    {
        public PlayerProgressMapper ProvidePlayerProgressMapper()
        {
            return new PlayerProgressMapper();
        }

        public PlayerModelMapper ProvidePlayerModelMapper(IMapper<PlayerProgressResponse, PlayerProgress> playerProgressMapper)
        {
            // Takes the progress mapper through its IMapper interface, so any mapper from
            // PlayerProgressResponse to PlayerProgress can be supplied, not only
            // PlayerProgressMapper.
            return new PlayerModelMapper(playerProgressMapper);
        }

        public UpdateRatingModelToRatingUpdateResultMapper ProvideUpdateRatingModelToRatingUpdateResultMapper(PlayerModelMapper playerModelMapper)
        {
            // The chest board mapper is created here rather than injected, so this mapper and the
            // chest open reward mapper each get their own.
            return new UpdateRatingModelToRatingUpdateResultMapper(playerModelMapper, new PlayerChestBoardResponseToPlayerChestBoardMapper());
        }

        public UnitDefinitionMapper ProvideUnitDefinitionMapper()
        {
            return new UnitDefinitionMapper();
        }

        public CardMapper ProvideCardMapper()
        {
            return new CardMapper();
        }

        public MatchMakingResultModelToMatchMakingResultMapper ProvideMatchmakingMapper()
        {
            return new MatchMakingResultModelToMatchMakingResultMapper();
        }

        public QuestionMapper ProvideQuestionMapper()
        {
            return new QuestionMapper();
        }

        public PlayerUnitCollectionResponseToPlayerUnitCollectionMapper ProvideUnitCollectionMapper(IUnitDefinitionRepository unitDefinitionRepository)
        {
            return new PlayerUnitCollectionResponseToPlayerUnitCollectionMapper(unitDefinitionRepository);
        }

        public UnitToPlayerUnitResponseMapper ProvideUnitToPlayerUnitModelMapper()
        {
            return new UnitToPlayerUnitResponseMapper();
        }

        public UnitSlotToUnitSlotResponseMapper ProvideUnitSlotToUnitSlotModelMapper()
        {
            return new UnitSlotToUnitSlotResponseMapper();
        }

        public UpgradeResponseToUnitUpgradeResultMapper ProvideUpgradeResponseToUnitMapper(IUnitDefinitionRepository unitDefinitionRepository,
            IPlayerRepository playerRepository, IMapper<PlayerProgressResponse, PlayerProgress> playerProgressMapper)
        {
            // The upgrade mapper receives a progress mapper of the same interface type as the
            // player model mapper, together with the unit definition and player repositories.
            return new UpgradeResponseToUnitUpgradeResultMapper(unitDefinitionRepository, playerRepository, playerProgressMapper);
        }

        public ChestOpenRewardResponseToChestOpenRewardMapper ProvideChestOpenRewardResponseToChestOpenRewardMapper(
            PlayerUnitCollectionResponseToPlayerUnitCollectionMapper collectionMapper,
            ChestRewardResponseToChestRewardMapper chestRewardMapper)
        {
            // The constructor takes the chest board, chest reward and collection mappers in that
            // order, which is not the order in which this method receives them.
            return new ChestOpenRewardResponseToChestOpenRewardMapper(new PlayerChestBoardResponseToPlayerChestBoardMapper(),
                chestRewardMapper, collectionMapper);
        }

        public ChestRewardResponseToChestRewardMapper ProvideChestRewardResponseToChestRewardMapper(IUnitDefinitionRepository unitDefinitionRepository)
        {
            return new ChestRewardResponseToChestRewardMapper(unitDefinitionRepository);
        }

        public DeckToUpdateDeckRequestMapper ProvideDeckToUpdateDeckRequestMapper()
        {
            return new DeckToUpdateDeckRequestMapper();
        }

        public PlayerUnitCollectionToPlayerUnitCollectionResponseMapper ProvidePlayerUnitCollectionToPlayerUnitCollectionModelMapper(
            UnitToPlayerUnitResponseMapper unitMapper, UnitSlotToUnitSlotResponseMapper unitSlotMapper)
        {
            // Built from the unit and slot mappers; it maps in the reverse direction from the
            // collection mapper that is built from the unit definition repository.
            return new PlayerUnitCollectionToPlayerUnitCollectionResponseMapper(unitMapper, unitSlotMapper);
        }

        public ScriptedAiPlayerMapper ProvideScriptedAiPlayerMapper(IUnitDefinitionRepository unitDefinitionRepository,
            IUnitUpgradeDefinitionRepository unitUpgradeDefinitionRepository)
        {
            return new ScriptedAiPlayerMapper(unitDefinitionRepository, unitUpgradeDefinitionRepository);
        }

        public PurchaseResponseToPurchaseResultMapper ProvidePurchaseMapper(ChestRewardResponseToChestRewardMapper chestRewardMapper,
            CoinRewardResponseToCoinRewardMapper coinRewardMapper)
        {
            // A purchase result is mapped with the chest reward and coin reward mappers; the chest
            // reward mapper is shared with the chest open reward mapper when the same instance is
            // passed to both.
            return new PurchaseResponseToPurchaseResultMapper(chestRewardMapper, coinRewardMapper);
        }

        public CoinRewardResponseToCoinRewardMapper ProvideCoinRewardResponseToCoinRewardMapper()
        {
            return new CoinRewardResponseToCoinRewardMapper();
        }

        public ChestDefinitionResponseToChestDefinitionMapper ProvideChestDefinitionMapper()
        {
            return new ChestDefinitionResponseToChestDefinitionMapper();
        }
    }
}
