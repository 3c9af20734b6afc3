/*
 * Runs matchmaking for a user against an API configuration version and emits a MatchmakingResult,
 * with a getter and Clear for the held result.
 */
using System;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Utils;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
  public interface IFindOpponentRepository
  {
    IObservable<MatchmakingResult> FindOpponent(User user, ApiConfigurationVersion apiConfigurationVersion);

        MatchmakingResult GetMatchmakingResult();

    void Clear();
  }
}
