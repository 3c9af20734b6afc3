/*
 * Fetches questions for a player, emitting an int, and hands them out through GetNextQuestion.
 */
using System;
using Assets.Scripts.Domain.Model;
using UniRx;

namespace Assets.Scripts.Domain.Repository
{
  public interface IQuestionRepository
  {
    IObservable<int> FetchQuestions(string playerId);

    Question GetNextQuestion();
  }
}
