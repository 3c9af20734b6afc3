/*
 * An Entitas system covering the initialize, execute, cleanup and teardown phases, with Reset and
 * access to its Contexts.
 */
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Simulation;
using Domain.Model;
using Entitas;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public interface IBattleSystem : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        void Reset();

        Contexts GetContext();
    }
}
