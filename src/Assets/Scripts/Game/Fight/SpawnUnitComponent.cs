/*
 * Spawn request holding unit, side, lane and position; PlayCard creates it and spawn strategies
 * read it.
 */
using DeterministicSimulation;
using Domain.Model;

namespace Assets.Scripts.Game.Fight
{
    [Game]
    public sealed class SpawnUnitComponent : Entitas.IComponent
    {
        public IUnit Unit;
        public bool  Enemy;
        public int   Lane;
        public fint  Position;
    }
}
