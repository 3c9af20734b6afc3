/*
 * Runs the damage flash steps in order: start a flash on a hit, advance its timer each step, then
 * recolor the render group from the timer.
 */
using Entitas;

namespace Game.View
{
    public sealed class DamageFeedbackSystems : Feature
    {
        public DamageFeedbackSystems(Contexts contexts, Ui.Settings.IGameSettings gameSettings)
            : base("Damage feedback")
        {
            Add(new AddDamageFeedbackSystem(contexts, gameSettings));
            Add(new ReduceDamageFeedbackTimeSystem(contexts));
            Add(new InterpolateDamageFeedbackSystem(contexts));
        }
    }
}
