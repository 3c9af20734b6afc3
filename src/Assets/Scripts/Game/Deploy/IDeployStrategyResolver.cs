/*
 * Picks a deploy strategy for a unit definition, given the battlefield length as a fint.
 */
using Assets.Scripts.Domain.Model;
using DeterministicSimulation;

namespace Assets.Scripts.Game.Deploy
{
    public interface IDeployStrategyResolver
    {
        IDeployStrategy GetStrategyByUnitDefinition(UnitDefinition unitDefinition, fint battleFieldLength);
    }
}
