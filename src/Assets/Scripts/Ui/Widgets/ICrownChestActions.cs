namespace Assets.Scripts.Ui.Widgets
{
	/// <summary>
	/// The crown chest widget's user action.
	/// </summary>
	public interface ICrownChestActions
	{
		void OpenCrownChest();
	}
}
