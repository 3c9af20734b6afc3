using Assets.Scripts.Game.Battle.Connection;
using Assets.Scripts.Game.Battle.TestServer;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Utils.Log;
using Injection.Components;
using Injection.Module;
using Ui.Settings;
using UnityEngine;

/// <summary>
/// Root of the start scene: in Awake, before any other Start, it builds the application
/// component once from the scene objects wired below.
/// </summary>
public class ApplicationContext : MonoBehaviour
{
    public Canvas Canvas;
    public Camera UiCamera;
    public UIManager UIManager;
    public GameSettings GameSettings;
    public BattleTestServerBehavior BattleTestServer;
    public BattleClientBehavior BattleClientBehavior;

    private static ApplicationContext _instance;
    private IApplicationComponent _applicationComponent;

    /// <summary>
    /// The scene's context; set before the component is built, so the modules can reach it.
    /// </summary>
    public static ApplicationContext Get()
    {
        return _instance;
    }

    public IApplicationComponent GetApplicationComponent()
    {
        return _applicationComponent;
    }

    private void Awake()
    {
        _instance = this;
        DLog.SetLogStrategy(new UnityLogStrategy(Debug.unityLogger));
        _applicationComponent = new ApplicationComponent(new ApplicationModule(this), new MapperModule(),
            new LocalizationModule(), new UiModule());
    }
}
