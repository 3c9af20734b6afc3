/*
 * A request to play a card from one side's slot onto a lane at a position. TryPlayCardSystem
 * consumes and destroys it, setting Success when the play is accepted.
 */
using DeterministicSimulation;
using Entitas;

namespace Assets.Scripts.Game.TryPlayCard
{
    [Game]
    public class TryPlayCardComponent : IComponent
    {
        public string CardCode;
        public int Cost;
        public int LaneNumber;
        public int SlotPosition;
        public bool Success;
        public fint Position;
        public bool IsEnemy;
        public string UserId;
    }
}
