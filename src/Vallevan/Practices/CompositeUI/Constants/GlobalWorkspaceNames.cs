/*
 * Holds string constants naming workspaces; Window and Main are lowercase, while the others are
 * capitalized.
 */
namespace Vallevan.Practices.CompositeUI.Constants
{
    public static class GlobalWorkspaceNames
	{
		public const string Dock = "Dock";
		public const string Window = "window";
		public const string Main = "main";
		public const string LeftMenu = "LeftMenu";
		public const string TaskPanel = "TaskPanel";
	}

}
