/*
 * Fetches the player's quiz questions from the REST client in the current localization language
 * and hands them out one at a time in a repeating cycle. Each fetch replaces the whole list and
 * restarts the cycle at the first question. GetNextQuestion throws InvalidOperationException until
 * at least one question is loaded.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Data.Client;
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Domain.Repository;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Log;
using Data.Model.Responses;
using Domain.Mapper;
using Domain.Model;
using UniRx;

namespace Assets.Scripts.Data
{
    public class QuestionRepository : IQuestionRepository
    {
        public const string ErrorNoQuestionsLoaded = "No questions in repository";
        /// <summary>
        /// Fixed country code sent with every question request.
        /// </summary>
        private const string GlobalCountry = "GX";

        private readonly ITurboRestClient _turboRestClient;
        private readonly IMapper<QuestionResponse, Question> _questionMapper;

        private readonly IList<Question> _questions = new List<Question>();
        private int _currentQuestion;
        private readonly ILocalizationManager _localizationManager;

        public QuestionRepository(ITurboRestClient turboRestClient, IMapper<QuestionResponse, Question> questionMapper, ILocalizationManager localizationManager)
        {
            _turboRestClient = turboRestClient;
            _questionMapper = questionMapper;
            _localizationManager = localizationManager;
        }

        public IObservable<int> FetchQuestions(string playerId)
        {
            var language = _localizationManager.CurrentLanguage.ToString();

            return _turboRestClient
                .GetQuestionsForPlayer(playerId, GlobalCountry, language)
                .Select(StoreQuestions);
        }

        public Question GetNextQuestion()
        {
            if (_questions.Count == 0)
                throw new InvalidOperationException(ErrorNoQuestionsLoaded);

            var result = _questions[_currentQuestion];
            // Wraps around: with 3 questions the indices returned are 0, 1, 2, 0, 1 and so on.
            _currentQuestion = ((_currentQuestion + 1) % _questions.Count);

            return result;
        }

        /// <summary>
        /// Returns how many questions were kept. It returns 0 when the response list is null or
        /// empty, which leaves the repository empty so that GetNextQuestion throws.
        /// </summary>
        private int StoreQuestions(QuestionListResponse questionResponses)
        {
            _questions.Clear();
            _currentQuestion = 0;

            if (questionResponses.questionResponses == null || questionResponses.questionResponses.Length == 0)
            {
                DLog.Warning("No questions received!");
            }
            else
            {
                // Questions are mapped in response order, which is the order GetNextQuestion
                // cycles through.
                foreach (var questionResponse in questionResponses.questionResponses)
                {
                    _questions.Add(_questionMapper.Map(questionResponse));
                }

                DLog.InfoFormat("{0} questions received!", _questions.Count);
            }

            return _questions.Count;
        }
    }
}
