// The host's placeholder prefab table, tutorial part: the tutorial hand and the first battle's
// tutorial overlay on the battle screen.
using Ui.Screens.Battle;
using Ui.Screens.BattleTutorial;
using Ui.Widgets;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>
        /// The overlay points at the battle screen's own hand, question, gem bar and its filling
        /// effect; the billboard and hand holders are its blank children.
        /// </summary>
        static partial void RegisterTutorial()
        {
            Resources.Load<GameObject>("UI/Views/Tutorial/HandTutorial").AddComponent<TutorialHand>();

            var screen = Resources.Load<GameObject>(ScreensPath + "BattleScreen");
            var battle = screen.GetComponent<BattleScreen>();
            var tutorial = screen.GetComponent<BattleTutorialScreen>();
            tutorial.HandView = battle.Hand;
            tutorial.QuestionView = battle.QuestionContainer;
            tutorial.EnergyBar = battle.GemsBar.gameObject;
            battle.GemFillingEffect.transform.SetParent(battle.GemsBar.transform, false);
            tutorial.EnergyFillEffect = battle.GemFillingEffect.gameObject;
            tutorial.EnergyFillEffectChild.transform.SetParent(tutorial.EnergyFillEffect.transform, false);
        }
    }
}
