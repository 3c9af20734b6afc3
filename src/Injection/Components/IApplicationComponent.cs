/*
 * Declares the application-wide dependency contract: one parameterless getter per shared object,
 * grouped into common managers, repositories, services, networking, factories and a tail of scene
 * objects and battle plumbing. Callers get each dependency through its getter, so construction,
 * lifetime and sharing are decided by whichever class implements this interface. The interface
 * itself fixes no order among its getters.
 */
using Garvotor.Tutorial;
using UnityEngine;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Ui.Base;
using Garvotor;
using Assets.Scripts.Domain.Repository;
using Sound;
using Assets.Scripts.Data.Log.Amplitude;
using Notification;
using Assets.Scripts.Localization;
using Domain.Repository;
using Domain.Service;
using Ui.Settings;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Data.Client;
using Login;
using Game.Battle.Connection;
using Assets.Scripts.Game.Deploy;
using Assets.Scripts.Ui.Mappers;
using Assets.Scripts.Tutorial;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Utils;

namespace Injection.Components
{
    public interface IApplicationComponent
    {
        #region CommonComponents

        ILocalizationManager GetLocalizationManager();

        /// <summary>
        /// Music and sound effects both come back as ISoundManager, so to a caller the getter name
        /// is the only thing that tells the two instances apart.
        /// </summary>
        ISoundManager GetMusicManager();

        INotificationManager GetNotificationManager();

        ISoundManager GetSoundFxManager();

        ITutorialManager GetTutorialManager();

        IUIManager GetUIManager();

        #endregion

        #region Repositories

        IAiPlayerRepository GetAiPlayerRepository();

        IArenaRepository GetArenaRepository();

        IChestBoardRespository GetChestBoardRepository();

        IChestDefinitionRepository GetChestDefinitionRepository();

        IDebugRepository GetDebugRepository();

        IFindOpponentRepository GetFindOpponentRepository();

        IMatchOverRepository GetMatchOverRepository();

        IPlayerRepository GetPlayerRepository();

        IPlayerUnitCollectionRepository GetPlayerUnitCollectionRepository();

        /// <summary>
        /// The pool repository is closed over GameObject, so this getter pools Unity scene objects,
        /// not plain C# objects.
        /// </summary>
        IPoolRepository<GameObject> GetPoolRepository();

        IQuestionRepository GetQuestionRepository();

        ISettingsRepository GetSettingRepository();

        IShopRepository GetShopRepository();

        ISpawnStrategyRepository GetSpawnStrategyRepository();

        IUnitDefinitionRepository GetUnitDefinitionRepository();

        IUnitUpgradeDefinitionRepository GetUnitUpgradeDefinitionRepository();

        IUserRepository GetUserRepository();

        IUserCredentialsRepository GetUserCredentialsRepository();

        IUserPreferencesRepository GetUserPreferencesRepository();

        IVersionRepository GetVersionRepository();
        #endregion

        #region Services
        IIapService GetIapService();

        IChestService GetChestService();

        IItemGranterService GetItemGranterService();

        IShopService GetShopService();

        #endregion

        #region Networking

        ITurboRestClient GetRestClient();
        #endregion

        #region Factories

        IEntityFactory GetEntityFactory();
        #endregion

        /// <summary>
        /// The getter is named for a local server behaviour but its return type is
        /// IBattleTestServer.
        /// </summary>
        IBattleTestServer GetLocalServerBehavior();

        IGameSettings GetGameSettings();

        IBattleClientBehavior GetBattleClientBehavior();

        INotificationInitializer GetNotificationInitializer();

        IEventLogger GetAmplitudeEventLogger();

        /// <summary>
        /// The getter is spelled GetDeplyStrategyResolver; an implementation must use that exact
        /// spelling to satisfy the interface.
        /// </summary>
        IDeployStrategyResolver GetDeplyStrategyResolver();

        ILoginPlatform GetLoginPlatform();

        /// <summary>
        /// From here most getters return concrete Unity or game classes rather than interfaces,
        /// which ties callers to those exact types.
        /// </summary>
        Camera GetUiCamera();

        Contexts GetContexts();

        CardMapper GetCardMapper();

        Canvas GetCanvas();

        UIHighlightView GetUIHighlightView();

        GameObjectHighlightView GetGameObjectHighlightView();

        BattleConnectionClient GetBattleClient();

        BattleStateMachine GetBattleStateMachine();

        ApplicationProxy GetApplicationProxy();
    }
}
