// The host's placeholder prefab table: for each Resources path the scripts load, the project's
// components that prefab carries, its named children and the few values a job needs. Missing art
// and sound are blank placeholders.
using System;
using System.IO;
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Screens.Main;
using Assets.Scripts.Ui.Screens.TopView;
using Assets.Scripts.Ui.Widgets;
using Assets.Scripts.Ui.Widgets.Tutorial;
using Data;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Fills the engine stand-in's Resources table. Each area of the game registers its own prefabs
    /// in a part of this class.
    /// </summary>
    public static partial class Prefabs
    {
        private const string ScreensPath = "UI/Screens/";

        public static void Register()
        {
            RegisterTextAssets(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"));
            foreach (var soundConfig in new SoundConfigRepository().GetAll())
            {
                Resources.Register("Sfx/" + soundConfig.Path, new AudioClip { name = soundConfig.Path });
            }
            Resources.Register("Materials/TutorialHighlight", new Material { name = "TutorialHighlight" });
            Ui("UI/Views/Tutorial/HandTutorial");
            var hint = Ui("UI/Views/Tutorial/GenericTutorial", typeof(BillboardHint)).GetComponent<BillboardHint>();
            Label(hint.Title, "TID_{tutorial}");
            Label(hint.Body, "TID_{tutorial}");
            foreach (var expression in Enum.GetNames(typeof(BillBoardExpression)))
            {
                Child(hint.ImageHolder, expression).SetActive(false);
            }
            RegisterStart();
            RegisterBattle();
            RegisterTutorial();
            RegisterChest();
            RegisterDeck();
            RegisterShop();
            RegisterPreferences();
        }

        static partial void RegisterBattle();
        static partial void RegisterTutorial();
        static partial void RegisterChest();
        static partial void RegisterDeck();
        static partial void RegisterShop();
        static partial void RegisterPreferences();

        /// <summary>
        /// The splash, the main screen with the arena, and the chrome around the screens: dock,
        /// top bar, background and the generic pop-up.
        /// </summary>
        private static void RegisterStart()
        {
            Ui(ScreensPath + "SplashScreen", typeof(SplashScreen));
            Ui(ScreensPath + "DashBack");

            var dock = Ui(ScreensPath + "DockScreen", typeof(DockScreen));
            Child(dock, "DockContent/DockBackRight");
            var dockButton = Ui(ScreensPath + "DockBtnSelected", typeof(Image), typeof(Button), typeof(Animator),
                typeof(DockBtnSelected));
            Child(dockButton, "IconHolder/Icon", typeof(Image));
            Label(Child(dockButton, "BtnTxt", typeof(Text)), "TID_dock_{dock_option}");

            Ui(ScreensPath + "TopBar", typeof(TopBarView));

            var popUp = Ui(ScreensPath + "GenericPopup", typeof(GenericPopUpView)).GetComponent<GenericPopUpView>();
            Label(popUp.TitleText, "{key}");
            Label(popUp.BodyText, "{key}");
            Label(popUp.AcceptText, "{key}");
            popUp.AcceptText.transform.SetParent(popUp.AcceptButton.transform, false);

            var main = Ui(ScreensPath + "MainScreen", typeof(MainScreen), typeof(ArenaView));
            // Its debug button shows only in DEBUG_MODE or the editor (MainScreen.SetDebugMode).
            main.GetComponent<MainScreen>().DebugButton.gameObject.SetActive(false);
            var arena = main.GetComponent<ArenaView>();
            arena.BattleButton.transform.SetParent(arena.RegularButtons.transform, false);
            arena.TrainingButton.transform.SetParent(arena.RegularButtons.transform, false);
            arena.TutorialBattle.transform.SetParent(arena.TutorialButtons.transform, false);
            arena.CrownChestProgressView = Child(main, "CrownChestProgressView", typeof(MainCrownChestProgressView))
                .GetComponent<MainCrownChestProgressView>();
        }

        /// <summary>
        /// A UI prefab under the path: a RectTransform root carrying the components, in order.
        /// </summary>
        public static GameObject Ui(string path, params Type[] components)
        {
            var prefab = Resources.CreatePrefab(path);
            prefab.AddComponent<RectTransform>();
            foreach (var component in components)
            {
                prefab.AddComponent(component);
            }
            return prefab;
        }

        /// <summary>
        /// The named child at the path ("a/b"), made where it is missing, with the components added
        /// to it.
        /// </summary>
        public static GameObject Child(GameObject parent, string path, params Type[] components)
        {
            var current = parent.transform;
            foreach (var name in path.Split('/'))
            {
                var next = current.Find(name);
                if (next == null)
                {
                    var child = new GameObject(name);
                    child.AddComponent<RectTransform>();
                    child.transform.SetParent(current, false);
                    next = child.transform;
                }
                current = next;
            }
            foreach (var component in components)
            {
                current.gameObject.AddComponent(component);
            }
            return current.gameObject;
        }

        /// <summary>
        /// Gives a label the text id its Text shows; "{key}" shows the key it is handed.
        /// </summary>
        public static void Label(Component text, string localizationId)
        {
            Label(text.gameObject, localizationId);
        }

        public static void Label(GameObject text, string localizationId)
        {
            text.AddComponent<TextLocalization>().localizationId = localizationId;
        }

        /// <summary>
        /// Every file under the folder becomes a text asset at its path without the extension.
        /// </summary>
        private static void RegisterTextAssets(string folder)
        {
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                var path = Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/');
                Resources.Register(path, new TextAsset(File.ReadAllText(file)));
            }
        }
    }
}
