/*
 * Tutorial overlay for battles: shows or hides step messages, highlights the hand, dome and card
 * pointer, toggles the energy fill effect and can unblock all input.
 */
using Assets.Scripts.Ui.Base;

namespace Ui.Screens.BattleTutorial
{
    public interface IBattleTutorialView : BaseViewContract
    {
        void HideTutorialMessage();
        void ShowWelcomeMessage();
        void ShowDomeMessage();
        void ShowDragCardMessage();
        void ShowUnitCostMessage();
        void ShowAnswerQuestionMessage();
        void ShowQuestion(bool show);
        void UnblockAllInput();
        void HighlightHandView();
        void DisableHandView();
        void ShowCardPointer(bool show);
        void ShowDomeHighlight(bool show);
        void HideHighlights();
        void HideEnergyFillEffect();
        void ShowEnergyFillEffect();
    }
}
