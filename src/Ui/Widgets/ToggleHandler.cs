/*
 * Delegate type for callbacks that receive a ToggleView.
 */
using Ui.Widgets;

namespace Ui.Widgets
{
    public delegate void ToggleHandler(ToggleView toggle);
}
