/*
 * Wrapper holding an array of quiz questions.
 */
using System;
namespace Data.Model.Responses
{
    [Serializable]
    public class QuestionListResponse
    {
        public QuestionResponse[] questionResponses;
    }
}
