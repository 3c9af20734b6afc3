// The host's start scene: what the Unity player would load, built from code on the engine stand-in.
using System.IO;
using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.Logic;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Localization;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils;
using Notification;
using Ui.Settings;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    /// <summary>
    /// Builds the start scene: the cameras, the canvas with its UI manager, the event system and the
    /// application object that holds the context, the settings and the battle behaviours.
    /// </summary>
    public static class Scene
    {
        public const string InitScreen = "SplashScreen";

        /// <summary>
        /// Points the game's REST URL setting at the given server, fills the placeholder table and
        /// builds the scene; the game starts on the next frame.
        /// </summary>
        public static void Load(string persistentDataPath, string restUrl)
        {
            Application.persistentDataPath = persistentDataPath;
            DataStorageUtil.SaveRestUrl(Application.persistentDataPath, restUrl);
            Prefabs.Register();

            var mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            // Top-down over the battlefield at the origin: its lanes (along z) are in view and 20
            // units below, within the battle screen's 100-unit ray.
            mainCamera.transform.position = new Vector3(0f, 20f, 0f);
            mainCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            mainCamera.GetComponent<Camera>().orthographicSize = 8f;
            new GameObject("Tutorial-overlay").transform.SetParent(mainCamera.transform, false);

            var uiCamera = new GameObject("UI Camera").AddComponent<Camera>();
            new GameObject("EventSystem").AddComponent<EventSystem>();

            var canvas = new GameObject("Canvas");
            canvas.SetActive(false);
            canvas.AddComponent<RectTransform>();
            var uiManager = canvas.AddComponent<UIManager>();
            uiManager.InitScreen = InitScreen;
            var modalText = new GameObject("ModalText").AddComponent<ModalText>();
            modalText.transform.SetParent(canvas.transform, false);
            modalText.Text.gameObject.AddComponent<TextLocalization>().localizationId = "{key}";
            // Its own material, which it fades out, as its prefab has.
            modalText.Text.material = new Material();
            modalText.gameObject.SetActive(false);
            uiManager.ModalText = modalText;

            var application = new GameObject("Application");
            application.SetActive(false);
            var context = application.AddComponent<ApplicationContext>();
            var gameSettings = application.AddComponent<GameSettings>();
            gameSettings.GarvotorSplashDuration = 1;
            gameSettings.ApplicationSplashMinimumDuration = 1;
            gameSettings.DamageFeedbackColor = Color.white;
            gameSettings.DamageFeedbackDuration = 0.2f;
            application.AddComponent<BattleStateMachineBehavior>();
            context.Canvas = canvas.AddComponent<Canvas>();
            context.UiCamera = uiCamera;
            context.UIManager = uiManager;
            context.GameSettings = gameSettings;
            context.BattleClientBehavior = application.AddComponent<BattleClientBehavior>();
            context.BattleTestServer = application.AddComponent<BattleTestServerBehavior>();
            application.AddComponent<NotificationBehavior>();
            application.SetActive(true);
            canvas.SetActive(true);
        }

        /// <summary>
        /// The data folder a player's host keeps its files in, unless one is given.
        /// </summary>
        public static string DefaultPersistentDataPath()
        {
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                "LaneCardsHost");
        }
    }
}
