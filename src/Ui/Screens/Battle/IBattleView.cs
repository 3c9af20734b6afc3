/*
 * Screen contract for a battle: match clock, gem counter, hand card slots with cooldowns, the
 * question and answer sequence, connection error and energy banners, the versus and tutorial
 * screens, and transitions to match over or the main menu.
 */
using Assets.Scripts.Domain.Model;
using Assets.Scripts.Ui.Base;
using System;
using UnityEngine;
using Domain.Model;

namespace Ui.Screens.Battle
{
	public interface IBattleView : BaseViewContract
	{
		void ShowRemainingTime(bool show);
		void SetCurrentTime(String time);
		void AnimateGemIncrease();
		void AnimateGemChange(float currentGems, bool isPositive);
		void SetCurrentGem(float currentGems);
		void SetMaxGems(float maxGems);
		/// <summary>
		/// Card methods address hand cards by an integer slot position, and this same index is used
		/// by SetCardAvailable, UpdateCardSlotCoolDown, ReturnCard and DoCardInAnimation.
		/// </summary>
		void SetUnit(int slotPosition, IUnit unit);
		void MakeTransitionToGameOver(MatchOverInfo result);
		void MakeTransitionToMainMenu();
		void SetCardAvailable(int slotPosition, bool available);
		void SetQuestionText(string question);
		void SetAnswers(string[] answers);
		void ShowQuestionContainer(bool show);
		void ShowAnswerButtons(bool show);
		void ShowQuestion(bool show);
		void ClearQuestionResult();
		void ShowQuestionResult(int answerIndex, bool answeredCorrectly);

		/// <summary>
		/// The four Animate methods cover the question's entrance, the answer buttons, the result
		/// and the exit. AnimateAnswerButtonsIn receives the correct answer index before any answer
		/// is given.
		/// </summary>
		void AnimateQuestionIn();
		void AnimateAnswerButtonsIn(int correctAnswerIndex);
		void AnimateQuestionResult();
		void AnimateQuestionOut();

		void UpdateCardSlotCoolDown(int slotPosition, float ratio);
		void ReturnCard(int slotPosition, bool hide);
		void DoCardInAnimation(int slotPosition);

		void ShowQuestionDelay(float delayTime);
		void HideQuestionDelay();
		void ShowTimeIndicator();

		void ShowConnectionError();
		void HideConnectionError();

		void ShowEnergyEarning(int energy);
		void HideEnergyEarning();
		void DisableAllCards();

		void ShowVersusScreen();

		void ShowTutorialScreen();
	}
}
