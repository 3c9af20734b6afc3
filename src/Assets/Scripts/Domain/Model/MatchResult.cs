/*
 * The three match outcomes, as passed when ending bot and tutorial matches through
 * IMatchOverRepository.
 */
namespace Assets.Scripts.Domain.Model
{
    public enum MatchResult
    {
        Win,
        Lose,
        Draw
    }
}
