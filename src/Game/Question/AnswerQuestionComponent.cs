/*
 * Declares an empty game component that marks an entity without carrying any data.
 */
using Entitas;

namespace Game.Question
{
	[Game]
	public class AnswerQuestionComponent : IComponent
	{
		
	}
}
