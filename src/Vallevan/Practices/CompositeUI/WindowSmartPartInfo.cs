/*
 * Smart part info carrying the window settings a workspace applies to a hosting form: title, size,
 * caption buttons, icon, location, start position, icon name and a workspace locator. Title is
 * redeclared so it reads and writes the base SmartPartInfo title directly. Apart from the two
 * child sizes, every member is a plain stored value.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Drawing;
using Vallevan.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI
{
	public class WindowSmartPartInfo : SmartPartInfo
	{
		int height;
		int width;
		bool controlBox;
		bool minimizeBox;
		bool maximizeBox;
		Icon icon;
		Point location;
		FormStartPosition startPosition;
		string iconName;
        string workspaceLocator;

		public string Title
		{
			get { return base.Title; }
			set { base.Title = value; }
		}

		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		public bool ControlBox
		{
			get { return controlBox; }
			set { controlBox = value; }
		}

		public bool MinimizeBox
		{
			get { return minimizeBox; }
			set { minimizeBox = value; }
		}

		public Icon Icon
		{
			get { return icon; }
			set { icon = value; }
		}


		public Point Location
		{
			get { return location; }
			set { location = value; }
		}

		public FormStartPosition StartPosition
		{
			get { return startPosition; }
			set { startPosition = value; }
		}

		public string IconName
		{
			get { return iconName; }
			set { iconName = value; }
		}

		/// <summary>
		/// ChildHeight and ChildWidth are computed, not stored: each is the window size less 10. A
		/// height of 400 gives 390, and a size left at 0 gives -10.
		/// </summary>
		public int ChildHeight
		{
			get { return this.height - 10; }
		}

		public int ChildWidth
		{
			get { return this.width - 10; }
		}

		public bool MaximizeBox
		{
			get { return maximizeBox; }
			set { maximizeBox = value; }
		}

        public string WorkspaceLocator
        {
            get { return this.workspaceLocator; }
            set { workspaceLocator = value; }
        }
	}

}
