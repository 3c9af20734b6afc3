/*
 * A question with an id, text, answer options and the index of the correct answer.
 */
namespace Assets.Scripts.Domain.Model
{
    public class Question
    {
        public long Id { get; private set; }
        public string Text { get; private set; }
        public string[] Answers { get; private set; }
        public int CorrectAnswer { get; private set; }

        public Question(long id, string text, string[] answers, int correctAnswer)
        {
            Id = id;
            Text = text;
            Answers = answers;
            CorrectAnswer = correctAnswer;
        }

        /// <summary>
        /// Compares the given index with CorrectAnswer only. An index outside Answers simply
        /// returns false, and Answers is never read here.
        /// </summary>
        public bool IsCorrectAnswer(int answer)
        {
            return CorrectAnswer == answer;
        }
    }
}
