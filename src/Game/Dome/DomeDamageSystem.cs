/*
 * Updates a side's dome whenever that side's player entity has its Health component added or
 * replaced. It picks the first dome whose enemy flag matches the player's, sets one of three
 * health states on it and shakes it. When the player's health is zero or below, it also plays the
 * crown defeat and camera shake animations, stops all sounds, and plays the explosion and crown
 * sounds.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Extensions;
using Entitas;
using Sound;
using UnityEngine;

namespace Game.Dome
{
    public class DomeDamageSystem : ReactiveSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _domes;
        private readonly GameContext _gameContext;

        public DomeDamageSystem(Contexts contexts) : base(contexts.game)
        {
            _gameContext = contexts.game;
            _domes = contexts.game.GetGroup(GameMatcher.DomeView);
        }

        protected override Collector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.Health, GroupEvent.Added);
        }

        protected override bool Filter(GameEntity entity)
        {
            return entity.hasHealth && entity.hasPlayer;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var domes = _domes.GetEntities();
            foreach (var player in entities)
            {
                // If no dome is on the player's side, nothing is done for that player.
                var dome = domes.FirstOrDefault(entity => entity.isEnemy == player.isEnemy);
                if (dome != null)
                {
                    var domeView = dome.domeView.View;
                    // The cast to float avoids integer division in the ratio.
                    var healthPercentage = player.health.Value / (float) player.health.MaxHealth;
                    // State 3 is kept for zero or negative health. For example, 40 of 100 gives
                    // 0.4, which is below 0.5 but above 0, so the state is 1; 50 of 100 gives
                    // state 0.
                    var healthState = 3;
                    if (healthPercentage >= 0.5f)
                    {
                        healthState = 0;
                    }
                    else if (healthPercentage > 0)
                    {
                        healthState = 1;
                    }
                    
                    domeView.SetHealthState(healthState);
                    // The dome shakes on every health update it receives, not only when health
                    // drops to zero.
                    domeView.ShakeDome();
                    
                    if (player.health.Value <= 0)
                    {
                        domeView.ExecuteCrownDefeatAnimation();
                        domeView.ExecuteCameraShakeAnimation();
                        // All sounds are stopped before the two sounds below are started, so those
                        // two are the only ones this system leaves playing.
                        _gameContext.StopAllSounds();
                        _gameContext.PlaySound(SoundsId.DomeExplosion, true);
                        _gameContext.PlaySound( SoundsId.CrownFree, true);
                    }
                }
            }
        }
    }
}
