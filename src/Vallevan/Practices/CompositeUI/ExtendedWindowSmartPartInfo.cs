using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Constants;
using System.Collections.Generic;

namespace Vallevan.Practices.CompositeUI {
    /// <summary>
    /// This class is used to enhance the information with which services could populate
    /// Workspaces in order to allow the Services to create customized forms.
    /// </summary>
    public class ExtendedWindowSmartPartInfo: WindowSmartPartInfo {
		bool disableClosing;
		/// <summary>
		/// Specifies if closing should be allowed or denied.
		/// </summary>
		public bool DisableClosing
		{
			get { return disableClosing; }
			set { disableClosing = value; }
		}

		/// <summary>
		/// True makes ExtendedWindowWorkspace use ShowDialog instead of Show.
		/// </summary>
		bool modal;
		public bool Modal
		{
			get { return modal; }
			set { modal = value; }
		}

		/// <summary>
		/// Written by the workspace once a modal form closes. Left unchanged for modeless windows.
		/// </summary>
		DialogResult dialogResult;
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}

        #region Vallevan Specific

		/// <summary>
		/// Null makes the workspace create a plain form. Otherwise this form hosts the smart part
		/// and must derive from Form.
		/// </summary>
		private IModalForm view;

		public IModalForm View
		{
			get { return view; }
			set { view = value; }
		}

		/// <summary>
		/// Defaults to FormToolbar. Null skips command registration.
		/// </summary>
		private string uICommandsSite = GlobalUIExtensionSiteNames.FormToolbar;
		public string UICommandsSite
		{
			get { return uICommandsSite; }
			set { uICommandsSite = value; }
		}

		private IEnumerable<UICommandDefinition> uICommandDefinitions;
		public IEnumerable<UICommandDefinition> UICommandDefinitions
		{
			get { return uICommandDefinitions; }
			set { uICommandDefinitions = value; }
		}

		/// <summary>
		/// Required whenever WorkItem and UICommandsSite are both set.
		/// </summary>
		private IUICommandDefinitionAdapterService uICommandDefinitionAdapterService;
		public IUICommandDefinitionAdapterService UICommandDefinitionAdapterService
		{
			get { return uICommandDefinitionAdapterService; }
			set { uICommandDefinitionAdapterService = value; }
		}

		#endregion
	}
}
