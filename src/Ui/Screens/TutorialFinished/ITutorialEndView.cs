/*
 * Tutorial-finished dialog that shows a step count and can close.
 */
using Assets.Scripts.Ui.Base;

namespace Ui.Screens.TutorialFinished
{
    public interface ITutorialEndView : BaseViewContract
    {
        void CloseDialog();
        void ShowTutorialSteps(int steps);
    }
}
