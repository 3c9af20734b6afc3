/*
 * Quiz question: id, text, answer options and the index of the correct answer.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class QuestionResponse
    {
        public long id;
        public string description;
        public string[] answers;
        public int correctAnswerIndex;
    }
}
