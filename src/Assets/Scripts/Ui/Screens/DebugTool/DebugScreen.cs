/*
 * Declares an empty MonoBehaviour and a presenter with only an empty constructor.
 */
using UnityEngine;

namespace Assets.Scripts.Ui.Screens.DebugTool
{
    public class DebugScreen : MonoBehaviour
    {
    }

    public class DebugScreenPresenter
    {
        public DebugScreenPresenter()
        {
        }
    }
}
