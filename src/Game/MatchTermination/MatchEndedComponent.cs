/*
 * Unique component holding the match result and the seconds left when it ended.
 */
using Assets.Scripts.Domain.Model;
using Entitas;

namespace Game.MatchTermination {
    [Game][Entitas.CodeGenerator.Api.Unique]
    public class MatchEndedComponent : IComponent {
        public MatchResult MatchResult;
        public int RemainingMatchTime;
    }
}
