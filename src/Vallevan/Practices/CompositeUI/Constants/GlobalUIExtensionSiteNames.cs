/*
 * Holds string keys for UI extension sites. FormToolbar is the default command site of
 * ExtendedWindowSmartPartInfo, where ExtendedWindowWorkspace registers a modal form's menu entry
 * site.
 */
namespace Vallevan.Practices.CompositeUI.Constants
{
	public static class GlobalUIExtensionSiteNames
	{
		public const string Export = "Export";
		public const string Relationships = "Relationships";
		public const string New = "New";
		public const string View = "View";
		public const string Tasks = "Tasks";
		public const string TopMainMenu = "TopMainMenu";
		public const string MainMenu = "MainMenu";
		public const string MainShellPanel = "MainShellPanel";
		public const string MainStatus = "MainStatus";
		public const string FormToolbar = "FormToolbar";
	}

}
