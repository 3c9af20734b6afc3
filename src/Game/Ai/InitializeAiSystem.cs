/*
 * At initialization, attaches an Ai component to every player entity flagged Enemy, with a
 * strategy taken from the injected AI player for this game context. Players created after
 * Initialize runs get no strategy from this system, and AiSystem drives only those that also have
 * PlayerGem.
 */
using DeterministicSimulation;
using Domain.Model.Ai;
using Entitas;

namespace Game.Ai
{
    public class InitializeAiSystem : IInitializeSystem
    {
        private readonly IGroup<GameEntity> _enemyPlayers;
        private readonly GameContext _gameContext;
        private readonly IAiPlayer _aiPlayer;

        public InitializeAiSystem(Contexts contexts, IAiPlayer aiPlayer)
        {
            _gameContext = contexts.game;
            _enemyPlayers = _gameContext.GetGroup(Matcher<GameEntity>.AllOf(GameMatcher.Player, GameMatcher.Enemy));
            _aiPlayer = aiPlayer;
        }

        public void Initialize()
        {
            foreach (var entity in _enemyPlayers.GetEntities())
            {
                // AddAi raises an Entitas error if the entity already has an Ai component, so this
                // relies on Initialize running once.
                entity.AddAi(_aiPlayer.GetStrategy(_gameContext));
            }
        }
    }
}
