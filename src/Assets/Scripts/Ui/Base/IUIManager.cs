/*
 * Screen navigation plus shared chrome. It shows screens by tag, optionally with data or on top of
 * the current one, and closes them. It also controls the dock, top bar, background, modal text, a
 * generic popup and a coin increase in the top bar from a start to an end amount.
 */
using Assets.Scripts.Ui.Screens.Main;
using DG.Tweening;

namespace Assets.Scripts.Ui.Base
{
    public interface IUIManager
    {
        UIScreen ShowScreen<DataType>(string screenTag, DataType data);

        UIScreen ShowScreen(string screenTag);

        UIScreen ShowScreenOnTop(string screenTag);

        void CloseScreen(string screenTag);

        void Restart();

        void CreateDock();

        void ShowDock();

        void HideDock();

        DockScreen GetDock();

        void CreateTopBar();

        void ShowTopBar();

        void HideTopBar();

        void RefreshTopBarInfo();

        void HideBackground();

        void ShowBackground();

        void ShowModalText(string key);

        void HideGenericPopUp();

        void ShowGenericPopUp(string titleKey, string bodyKey, string buttonKey, UnityEngine.Events.UnityAction acceptAction);

        void ShowAddCoinInTopBar(int start, int end);
    }
}
