/*
 * Describes a form that ExtendedWindowWorkspace can host a smart part in. It exposes a menu entry
 * site, receives the control through UserControl, shows as a dialog, and raises closing, closed
 * and activated workspace events.
 */
namespace Vallevan.Practices.CompositeUI
{
	using System.Windows.Forms;

	public interface IModalForm
	{
		object MenuEntrySite { get; }
		System.Windows.Forms.Control UserControl {set;}
		string Text { set;  }
		DialogResult ShowDialog();
		event System.EventHandler<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceCancelEventArgs> WindowFormClosing;
		event System.EventHandler<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceEventArgs> WindowFormClosed;
		event System.EventHandler<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceEventArgs> WindowFormActivated;
	}

}
