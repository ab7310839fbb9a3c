/*
 * Declares showing information, warning and error texts for a control, clearing them, and the
 * control that displays messages.
 */
using System.Windows.Forms;

namespace Vallevan.Practices.CompositeUI.Services
{
	public interface IUIMessageService
	{
		void ShowInformation(Control control, string text);
		void ShowWarning(Control control, string text);
		void ShowError(Control control, string text);
		void Clear();
		object MessageControl { get; set; }
	}
}
