using Domain.Model.Chest;

namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// Told when the player opens a chest from a chest widget.
	/// </summary>
	public interface IOpenChestListener
	{
		void OnOpenChest(ChestInfo chestInfo);
	}
}
