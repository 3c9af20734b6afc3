using UnityEngine;

namespace Assets.Scripts.Ui.Widgets
{
    /// <summary>
    /// Told where a battle card is dragged or dropped; answers whether it lies over a lane.
    /// </summary>
    public delegate bool DragHandler(int slotPosition, Vector2 position);
}
