/*
 * Logs a user in through the REST client and turns the login response into one LoginSuccessResult
 * holding the user, player, match and AI settings, unit definitions, arenas, upgrade definitions
 * and chest boards. Login builds the request from the credentials and returns a UniRx pipeline
 * with three steps: a first error hook converts transport failures, a mapping step runs the
 * injected mappers, and a second error hook wraps any failure thrown during mapping. Together the
 * two hooks make a subscriber see either a ForceUpdateException or a LoginException whose code
 * separates client failures from mapping failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Data.Exception;
using Assets.Scripts.Data.Mapper;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Utils.Log;
using Data.Mapper;
using Data.Model.Requests;
using Data.Model.Responses;
using Domain.Model.Ai;
using UniRx;
using AiSettingsMapper = Data.Mapper.AiSettingsMapper;

namespace Assets.Scripts.Data
{
    public class LoginRepository : ILoginRepository
    {
        private readonly ITurboRestClient _turboRestClient;
        private readonly UserMapper _userMapper;
        private readonly SettingResponseMapper _matchSettingMapper;
        private readonly UnitDefinitionMapper _unitDefinitionMapper;
        private readonly AiSettingsMapper _aiSettingsMapper;
        private readonly PlayerModelMapper _playerModelMapper;
        private readonly ArenaModelMapper _arenaModelMapper;
        private readonly UnitUpgradeDefinitionResponseMapper _unitUpgradeDefinitionResponseMapper;
        private readonly global::Data.Mapper.PlayerChestBoardResponseToPlayerChestBoardMapper _playerChestBoardResponseToPlayerChestBoardMapper;
        /// <summary>
        /// HTTP status compared against ClientApplicationException.StatusCode in OnClientError; a
        /// match is turned into a ForceUpdateException.
        /// </summary>
        private const long BadRequest = 400;

        public LoginRepository(ITurboRestClient turboRestClient, UserMapper userMapper, SettingResponseMapper settingResponseMapper,
            AiSettingsMapper aiSettingsMapper, UnitDefinitionMapper unitDefinitionMapper, PlayerModelMapper playerModelMapper,
            ArenaModelMapper arenaModelMapper, UnitUpgradeDefinitionResponseMapper unitUpgradeDefinitionResponseMapper,
            PlayerChestBoardResponseToPlayerChestBoardMapper playerChestBoardResponseToPlayerChestBoardMapper)
        {
            _turboRestClient = turboRestClient;
            _userMapper = userMapper;
            _matchSettingMapper = settingResponseMapper;
            _aiSettingsMapper = aiSettingsMapper;
            _unitDefinitionMapper = unitDefinitionMapper;
            _playerModelMapper = playerModelMapper;
            _arenaModelMapper = arenaModelMapper;
            _unitUpgradeDefinitionResponseMapper = unitUpgradeDefinitionResponseMapper;
            _playerChestBoardResponseToPlayerChestBoardMapper = playerChestBoardResponseToPlayerChestBoardMapper;
        }

        public IObservable<LoginSuccessResult> Login(ApiConfigurationVersion apiConfigurationVersion, IUserCredentials userCredentials)
        {
            var userCredentialsRequest = new UserCredentialsRequest
            {
                userId = userCredentials.GetUserId(),
                token = userCredentials.GetToken(),
            };

            var request = new LoginRequest(userCredentialsRequest);

            // Order matters: OnClientError sits before Select so it sees only errors from the
            // request, and OnDataMappingError sits after it so it also sees exceptions thrown by
            // OnReceiveSuccess. With DoOnError, an exception thrown by the handler replaces the
            // original error downstream, while a handler that returns lets the original error
            // continue; each hook converts or passes errors this way.
            var observable = _turboRestClient.Login(apiConfigurationVersion, request)
                .DoOnError(OnClientError)
                .Select(OnReceiveSuccess)
                .DoOnError(OnDataMappingError)
                .Do(loginSuccessResult =>
                {
                    DLog.Info("Login success!");
                });
            return observable;
        }

        private LoginSuccessResult OnReceiveSuccess(LoginResponse loginResponse)
        {
            DLog.Info("RECEIVE SUCCESS");

            // A missing unit definition list becomes an empty list instead of failing. It is
            // mapped before the arenas because each arena resolves its unlocked unit codes against
            // this list.
            var unitsDefinitions = loginResponse.unitDefinitionResponses?.Select(_unitDefinitionMapper.Map).ToList()
                ?? new List<UnitDefinition>();

            var arenas = loginResponse.arenaResponses?.Select(arenaModel =>
            {
                return _arenaModelMapper.Map(arenaModel, unitsDefinitions);
            }).ToList() ?? new List<Arena>();


            // These four mappers receive the response sections as they are; the AI settings and
            // player mappers shown here throw ArgumentNullException on a null section, and that
            // exception is wrapped as a mapping error downstream.
            User user = _userMapper.Map(loginResponse.userLoginResponse);
            MatchSetting matchSetting = _matchSettingMapper.Map(loginResponse.matchSettingResponse);
            AiSettings aiSettings = _aiSettingsMapper.Map(loginResponse.aiSettingResponse);
            Player player = _playerModelMapper.Map(loginResponse.playerResponse);

            var unitUpgradeDefinitions = loginResponse.unitUpgradeDefinitionResponses
                ?.Select(_unitUpgradeDefinitionResponseMapper.Map).ToList() ?? new List<UnitUpgradeDefinition>();

            // Unlike the lists above, playerChestBoards has no null fallback: a null value makes
            // Select throw, and that error reaches OnDataMappingError and becomes a LoginException
            // with ErrorResponseMapping.
            var chestsBoards = loginResponse.playerChestBoards.Select(chestResponse =>
            {
                return _playerChestBoardResponseToPlayerChestBoardMapper.Map(chestResponse);
            }).ToList();

            return new LoginSuccessResult(user, player, matchSetting, aiSettings, unitsDefinitions, arenas, unitUpgradeDefinitions, chestsBoards);
        }

        private void OnClientError(System.Exception exception)
        {
            // Types are compared exactly with GetType, so subclasses of these exceptions skip
            // these branches and fall through to the generic wrapping below. Example: a
            // ClientApplicationException with StatusCode 400 becomes ForceUpdateException, while
            // the same exception with 500 becomes LoginException(ErrorRestClient).
            if (exception.GetType() == typeof(ClientApplicationException))
            {
                var clientException = (ClientApplicationException) exception;
                if (clientException.StatusCode == BadRequest)
                {
                    throw new ForceUpdateException();
                }
            }
            // A LoginException already raised by the client is left as is, because returning lets
            // DoOnError forward the original error.
            if (exception.GetType() == typeof(LoginException))
            {
                return;
            }
            throw new LoginException(LoginException.ErrorRestClient, exception);
        }

        /// <summary>
        /// A LoginException or ForceUpdateException already raised upstream passes through
        /// unchanged, so transport errors are not wrapped a second time as mapping errors.
        /// </summary>
        private void OnDataMappingError(System.Exception exception)
        {
            if (exception.GetType() == typeof(LoginException) || exception.GetType() == typeof(ForceUpdateException))
            {
                return;
            }
            throw new LoginException(LoginException.ErrorResponseMapping, exception);
        }
    }
}
