namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// Where a command appears. UICommandDefinition.Placement holds this value.
	/// </summary>
	public enum UICommandPlacement
	{
		Menu,
		Toolbar,
		VerticalToolPanel
	}
}
