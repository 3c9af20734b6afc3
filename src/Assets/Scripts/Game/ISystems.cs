/*
 * Mirrors the Entitas Systems lifecycle and reactive-system controls, with Add returning an
 * Entitas.Systems.
 */
using Entitas;

namespace Assets.Scripts.Game
{
    public interface ISystems
    {
        Entitas.Systems Add(ISystem system);

        void Initialize();

        void Execute();

        void Cleanup();

        void TearDown();

        void ActivateReactiveSystems();

        void DeactivateReactiveSystems();

        void ClearReactiveSystems();
    }
}
