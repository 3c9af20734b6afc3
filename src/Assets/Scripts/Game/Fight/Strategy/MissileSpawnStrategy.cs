/*
 * Spawns a missile attack from one side's dome toward the opposing dome. It creates a projectile
 * visual between the two domes' missile path origins. It then creates an attack against the
 * opposing player, passing the unit's damage, lane, target type and projectile travel time. The
 * dome and player groups are fetched once in the constructor, and each call searches them by team
 * flag. A sound plays after both entities exist.
 */
using System.Linq;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Extensions;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Fight.Strategy
{
    public class MissileSpawnStrategy : ISpawnStrategy
    {
        private readonly IUnitDefinitionRepository _unitDefinitionRepository;
        private readonly IEntityFactory _entityFactory;
        private readonly Entitas.IGroup<GameEntity> _domeViewGroup;
        private readonly Entitas.IGroup<GameEntity> _playersGroup;

        public MissileSpawnStrategy(GameContext gameContext, IUnitDefinitionRepository unitDefinitionRepository,
            IEntityFactory entityFactory)
        {
            _domeViewGroup = gameContext.GetGroup(GameMatcher.DomeView);
            _playersGroup = gameContext.GetGroup(GameMatcher.Player);

            _unitDefinitionRepository = unitDefinitionRepository;
            _entityFactory = entityFactory;
        }

        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
            // The origin is the spawner's own dome and the target is the other team's dome, so an
            // enemy spawn flies toward the local dome.
            var originPosition =
                GetDomePosition(spawnUnitComponent.Enemy);
            var targetPosition =
                GetDomePosition(!spawnUnitComponent.Enemy);

            var unitDefinition = _unitDefinitionRepository.GetUnitDefinition(spawnUnitComponent.Unit.GetCode());
            var damage = unitDefinition.Stats.Damage;
            var flightDuration = unitDefinition.Stats.ProjectileTravelTime;

            _entityFactory.CreateProjectile(spawnUnitComponent.Unit.GetCode(), originPosition, targetPosition,
                spawnUnitComponent.Enemy, flightDuration);

            // The attacked player is on the side opposite the spawner; if no player entity matches
            // that team, GetPlayer returns null and null is what gets passed on.
            context.CreateAttack(GetPlayer(!spawnUnitComponent.Enemy), damage, spawnUnitComponent.Lane,
                fint.zero, flightDuration, unitDefinition.Stats.TargetType, Model.AttackType.Fire);

            context.PlaySound(Sound.SoundsId.SpawnMissile, false);
        }

        private UnityEngine.Vector3 GetDomePosition(bool isEnemy)
        {
            var domeEntity = FindEntityForTeam(_domeViewGroup, isEnemy);
            // When a team has no dome view entity, the path endpoint falls back to the world
            // origin instead of failing.
            return domeEntity != null
                ? domeEntity.domeView.View.GetMissilePathOrigin()
                : UnityEngine.Vector3.zero;
        }

        private GameEntity GetPlayer(bool isEnemy)
        {
            return FindEntityForTeam(_playersGroup, isEnemy);
        }

        private GameEntity FindEntityForTeam(Entitas.IGroup<GameEntity> group, bool isEnemy)
        {
            // Returns the first entity whose isEnemy flag matches the requested team; if several
            // match, the group's order decides which one.
            return @group.GetEntities().FirstOrDefault(entity => entity.isEnemy == isEnemy);
        }
    }
}
