namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// Where a command appears. UICommandDefinitionElement.Placement holds this value.
	/// </summary>
	public enum UICommandPlacement
	{
		Menu,
		Toolbar,
		VerticalToolPanel
	}
}
