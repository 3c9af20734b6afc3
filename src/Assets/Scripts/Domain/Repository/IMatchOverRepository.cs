/*
 * Handles match endings for a user by fetching a result update by match id and by submitting bot
 * and tutorial outcomes. The tutorial call emits the updated Player.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
    public interface IMatchOverRepository
    {
        IObservable<MatchUpdateResult> GetMatchResult(User user, string matchId);

        IObservable<string> EndMatchAgainstBot(User user, string matchId, MatchResult matchResult);

        IObservable<Player> EndMatchTutorial(User user, MatchResult matchResult);
    }
}
