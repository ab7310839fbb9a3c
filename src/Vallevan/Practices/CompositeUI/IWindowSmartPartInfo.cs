/*
 * Declares the window settings a smart part info carries: title, size, caption buttons, taskbar
 * visibility, icon, location and start position. It also declares showing a dialog owned by a
 * given window, which returns the dialog result.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI
{
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Practices.CompositeUI.UIElements;

	public interface IWindowSmartPartInfo
	{
		//Properties
		string Title { get; set; }
		int Height { get; set; }
		int Width { get; set; }
		bool ShowCloseButton { get; set; }
		bool ShowMaximizeButton { get; set; }
		bool ShowMinimizeButton { get; set; }
		bool ShowInTaskbar { get; set; }
		Icon Icon { get; set; }
		Point Location { get; set; }
		FormStartPosition StartPosition { get; set; }

		//Methods
		DialogResult ShowDialog(IWin32Window owner);
	}

}
