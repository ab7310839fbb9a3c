/*
 * Holds string constants naming the standard views: main and top menus, list view, property view
 * and left task view.
 */
namespace Vallevan.Practices.CompositeUI.Constants
{
	public static class GlobalViewNames
	{
		public const string MainMenu = "MainMenu";
		public const string TopMenu = "TopMenu";
		public const string ListView = "ListView";
		public const string PropertyView = "PropertyView";
		public const string LeftTaskView = "LeftTaskView";
	}
}
