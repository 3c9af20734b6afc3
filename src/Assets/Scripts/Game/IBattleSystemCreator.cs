using Assets.Scripts.Game.Cards;
using Assets.Scripts.Game.Factory;
using Assets.Scripts.Game.Systems.Animation;
using Assets.Scripts.Game.Systems.GameSimulation;
using Assets.Scripts.Game.Systems.Input;
using Assets.Scripts.Game.Systems.Simulation.Card;
using Assets.Scripts.Game.Systems.Simulation.Detection;
using Assets.Scripts.Game.Systems.Simulation.Effects;
using Assets.Scripts.Game.Systems.Simulation.Logic;
using Assets.Scripts.Game.Systems.Simulation.Logic.Delayed;
using Assets.Scripts.Game.Systems.Simulation.Logic.Projectile;
using Assets.Scripts.Game.Systems.Simulation.Movement;
using Entitas;
using DeterministicSimulation;
using Assets.Scripts.Game.Systems.Simulation.Combat;
using Assets.Scripts.Game.Systems.Simulation.LifeCycle;
using Assets.Scripts.Game.Systems.Simulation.Status;
using Assets.Scripts.Game.Systems.Simulation.Feedback;
using Assets.Scripts.Game.Systems.Simulation.Spawn;
using Assets.Scripts.Game.Systems.Simulation.Targeting;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Builds a battle system for one match between two player ids.
    /// </summary>
    public interface IBattleSystemCreator
    {
        /// <summary>
        /// The simulation rate is fint so that both clients step at exactly the same rate.
        /// </summary>
        IBattleSystem Create(fint simulationRate, string mePlayerId, string opponentPlayerId);
    }
}
