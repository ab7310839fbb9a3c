/*
 * Carries the settings for showing a smart part in a modal form: dialog result, the IModalForm
 * view, size, caption buttons, icon, location and start position. All of these are plain stored
 * values with no checks. WorkItem re-exposes the base property, and Principal reads and writes the
 * principal of that work item.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Services;
using System.Security.Principal;

namespace Vallevan.Practices.CompositeUI
{
	public class ModalFormDialogSmartPartInfo: SmartPartInfo
	{
		/// <summary>
		/// Left unset, DialogResult stays at DialogResult.None, and the numeric sizes stay at 0.
		/// </summary>
		DialogResult dialogResult;
		IModalForm view;
		bool modal;
		int height;
		int width;
		bool controlBox;
		bool minimizeBox;
		bool maximizeBox;
		System.Drawing.Icon icon;
		System.Drawing.Point location;
		FormStartPosition startPosition;

		/// <summary>
		/// Declared with new, this property hides the inherited one while still reading and writing
		/// base.WorkItem, so both names share one value.
		/// </summary>
		public new Microsoft.Practices.CompositeUI.WorkItem WorkItem
		{
			get { return base.WorkItem; }
			set { base.WorkItem = value; }
		}

        public bool Modal
		{
			get { return modal; }
			set { modal = value; }
		}

		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}

		public IModalForm View
		{
			get { return view; }
			set { view = value; }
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

		public System.Drawing.Icon Icon
		{
			get { return icon; }
			set { icon = value; }
		}

		public System.Drawing.Point Location
		{
			get { return location; }
			set { location = value; }
		}

		public FormStartPosition StartPosition
		{
			get { return startPosition; }
			set { startPosition = value; }
		}

		public bool MaximizeBox
		{
			get { return maximizeBox; }
			set { maximizeBox = value; }
		}

		/// <summary>
		/// Principal stores nothing of its own and goes through WorkItem, so WorkItem must be set
		/// before either accessor is used, or a NullReferenceException follows.
		/// </summary>
		public IPrincipal Principal
		{
			get { return WorkItem.Principal; }
			set { WorkItem.Principal = value; }
		}
	}
}
