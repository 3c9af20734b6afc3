/*
 * Describes a play-card move as a simulation action tied to a lockstep id. It keeps the unit name,
 * side, lane, fixed-point position and user id, and exposes them read-only for sending. When the
 * simulation runs it, it asks the entity factory to place the card.
 */
using Assets.Scripts.Game.Factory;
using DeterministicSimulation;
using UnityEngine;

namespace Assets.Scripts.Game.Simulation
{
    public class PlayCardAction : SimulationAction
    {
        private readonly IEntityFactory _entityFactory;
        private readonly bool _isEnemy;
        private readonly string _unitName;
        private readonly int _lane;
        private int _lockStep;
        private readonly fint _position;
        private readonly string _userId;

        /// <summary>
        /// lockStepId goes to the base class and decides which lockstep batch runs this action. The
        /// position is kept as a fixed-point fint.
        /// </summary>
        public PlayCardAction(IEntityFactory entityFactory, bool isEnemy, string unitName, int lane, fint position, int lockStepId, string userId)
            : base(lockStepId, SimulationActionType.PLAY_CARD)
        {
            _entityFactory = entityFactory;
            _isEnemy = isEnemy;
            _unitName = unitName;
            _lane = lane;
            _lockStep = 0;
            _position = position;
            _userId = userId;
        }

        public override void Execute()
        {
            // Runs when the simulation processes this action's lockstep. It only forwards the
            // stored values, so each call places the card again.
            _entityFactory.PlayCard(_unitName, _isEnemy, _lane, _position);
        }

        public bool IsEnemy => _isEnemy;

        public int Lane => _lane;

        public string UnitName => _unitName;

        public fint Position => _position;

        public string UserId => _userId;
    }
}
