/*
 * Copies a question response's id, description, answers and correct-answer index into a domain
 * Question without validating them.
 */
using Assets.Scripts.Domain.Model;
using Data.Model.Responses;
using Domain.Mapper;

namespace Assets.Scripts.Data.Mapper {
public class QuestionMapper : IMapper<QuestionResponse,Question> {

        public QuestionMapper() {
        }

        public Question Map(QuestionResponse input) {
            return new Question(input.id, input.description, input.answers, input.correctAnswerIndex);
        }
    }
   }
