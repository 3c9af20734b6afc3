/*
 * Handles a SpawnUnit request with a fire attack that sweeps a whole lane. All pieces are created
 * at once: a moving fire visual from the caster's end, an empty damage entity, a short-lived
 * origin effect and gadget at the start, and a collision entity at the far end. Two delayed
 * actions from the factory complete the sweep later. At half the travel time the damage entity
 * gets DamageAllUnits, and at the full travel time the collision effect appears.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Extensions;
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Game.Fight.Strategy
{
    public class FireSpawnStrategy : ISpawnStrategy
    {
        private const string FireAsset = "Effects/Fire";
        private const string OriginAsset = "Effects/FireOrigin";
        private const string CollisionAsset = "Effects/FireCollision";
        private const string GadgetAsset = "Effects/FireGadget";
        
        private readonly IEntityFactory _entityFactory;
        private readonly fint           _battlefieldLength;

        public FireSpawnStrategy(IEntityFactory entityFactory, fint battlefieldLength)
        {
            _entityFactory = entityFactory;
            _battlefieldLength = battlefieldLength;
        }

        public void Apply(GameContext context, SpawnUnitComponent spawnUnitComponent)
        {
            // The fire starts at the owner's end of the lane: zero for the player, the battlefield
            // length for the enemy.
            var position = spawnUnitComponent.Enemy ? _battlefieldLength : fint.zero;

            IUnit unit = spawnUnitComponent.Unit;
            var lane = spawnUnitComponent.Lane;

            IUnitStats unitStats = unit.GetStats();
            var damage = unitStats.Damage;
            fint projectileTravelTime = unitStats.ProjectileTravelTime;
            // The speed covers the whole battlefield in the travel time, e.g. a length of 20 over
            // 4 gives 5; a travel time of zero gives zero speed instead of dividing by zero.
            fint speed = projectileTravelTime != fint.zero
                ? (_battlefieldLength / projectileTravelTime)
                : fint.zero;

            GameEntity fire = context.CreateEntity();
            fire.AddResource(FireAsset);
            fire.AddPosition(position);
            fire.AddLaneNumber(lane);
            fire.AddVelocity(speed);
            fire.AddAction(Unit.Action.Walk);
            fire.AddAge(fint.zero);
            fire.AddMaxAge(projectileTravelTime);
            // Setting the Enemy flag is what FlipEnemySystem reacts to, negating this velocity so
            // the enemy fire moves toward zero.
            fire.isEnemy = spawnUnitComponent.Enemy;

            // Created empty; only the delayed action gives it DamageAllUnits, so damage lands
            // once, e.g. 2 time units into a 4-unit sweep.
            GameEntity damageEntity = context.CreateEntity();
            _entityFactory.CreateDelayedAction((projectileTravelTime/fint.two), gameContext =>
            {
                damageEntity.AddDamageAllUnits(damage, lane, unitStats.TargetType);
            });

            GameEntity origin = context.CreateEntity();
            origin.AddResource(OriginAsset);
            origin.AddPosition(position);
            origin.AddLaneNumber(lane);
            origin.AddAge(fint.zero);
            origin.AddMaxAge(fint.one);

            GameEntity collision = context.CreateEntity();
            // Mirrored position, at the end of the lane opposite to where the fire starts.
            collision.AddPosition(_battlefieldLength - position);
            collision.AddLaneNumber(lane);
            // The collision entity has no resource or age until the travel time has passed; then
            // it shows with a MaxAge of one.
            _entityFactory.CreateDelayedAction(projectileTravelTime, gameContext =>
            {
                collision.AddResource(CollisionAsset);
                collision.AddAge(fint.zero);
                collision.AddMaxAge(fint.one);
            });

            GameEntity gadget = context.CreateEntity();
            gadget.AddResource(GadgetAsset);
            gadget.AddPosition(position);
            gadget.AddLaneNumber(lane);
            gadget.AddAge(fint.zero);
            gadget.AddMaxAge(fint.one);
            // Rotated 180 for the enemy so the gadget faces the other way.
            gadget.AddRotation(spawnUnitComponent.Enemy ? 180 : 0);
            gadget.isEnemy = spawnUnitComponent.Enemy;
            
            context.PlaySound(Sound.SoundsId.SpawnFire, false);
        }
    }
}
