using System;
using System.Text;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Resources;
using System.Data;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Resources;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Base class for all Select Work Items in the application. To use this
    /// class you should inherit from it instead of inheriting from <see cref="VallevanWorkItem"/>
    /// </summary>
    public class SelectionListWorkItemBase : LocalCommandWorkItem
    {
        #region Public Methods

        /// <summary>
        /// Constructs a new SelectionListWorkItemBase instance using the Control parameters passed
        /// in to supply the modal and non-modal views.
        /// </summary>
        /// <param name="filteredView">A filtered view of the table in a SmartPart "Detail" view.</param>
        /// <param name="unfilteredView">The full view of the table in a SmartPart "Detail" view.</param>
        public SelectionListWorkItemBase(Control filteredView, Control unfilteredView)
		{
			// The container is created first because the "Tasks" category added below is stored in
			// it.
			m_MenuEntryContainer = new UICommandDefinitionContainer(this);

			m_ResourceManager = ResourcesManager.Instance;

            // Adds the "Tasks" category under this work item's own site so that commands such as
            // "Select" can be placed beneath it at Site + ".Tasks".
            this.m_MenuEntryContainer.Add(new UICommandDefinition[] { new UICommandDefinition("Tasks", ResourceManager.GetString("Tasks"), Site, true) });
			// Either view may be null; InitializeFilteredView falls back to whichever one is set.
			m_FilteredView = filteredView;

			m_UnfilteredView = unfilteredView;
		}

        /// <summary>
        /// Constructs a new SelectionListWorkItemBase instance using the Control parameter passed
        /// in to supply the view.
        /// </summary>
        /// <param name="view">A view of the table.</param>
        public SelectionListWorkItemBase(Control view)
            : this (view, null)
        {
        }

        #endregion
 
        #region Protected Properties

        /// <summary>
        /// Gets the resource manager of the work item.
        /// </summary>
        /// <value>Work item resource manager.</value>
        protected ResourceManager ResourceManager
        {
			get { return m_ResourceManager; }
		}

        #endregion

        #region Public Properties

        /// <summary>
        /// Public accessor for the container of menu entries 
        /// available in selection lists.
        /// </summary>
        /// <value>A collection of 
        /// <see cref="UICommandDefinition"/>s.</value>
		public UICommandDefinitionContainer UICommandDefinitionContainer
        {
			get { return m_MenuEntryContainer; }
		}

        /// <summary>
        /// Initializes the work item services.
        /// </summary>
        protected override void InitializeServices()
        {
            base.InitializeServices();
            // Registered per work item so that shortcut keys are resolved against this work item's
            // own commands.
            this.Services.Add<ShortcutCommandInvokerService>(new ShortcutCommandInvokerService(this));
        }

        /// <summary>
        /// Adapts the <see cref="UICommandDefinition"/> objects into <see cref="System.Windows.Forms.ToolStripItem"/>.
        /// </summary>
        /// <value>Use this property to replace the default adapter.</value>
        public virtual IUICommandDefinitionAdapterService MenuEntryAdapter
        {
            // Read on each access, so the adapter comes from the service registered when ShowModal
            // runs.
            get { return Services.Get<IWorkWithUICommandDefinitionService>().UICommandDefinitionAdapterService; }
        }

        /// <summary>
        /// The Form surface to which to add the ISmartPart.
        /// </summary>
        /// <value>IModalForm Object</value>
        [ServiceDependency(Type = typeof(IModalViewService))]
        public virtual IModalViewService ModalShellService
        {
            get { return m_ModalShellService; }
            set { m_ModalShellService = value; }
        }

        /// <summary>
        /// Shows Select window.
        /// </summary>
        /// <param name="select">if set to <c>true</c> show the work item in select mode</param>
        /// <param name="fillMethod">Method to use when filling the view data.</param>
        /// <param name="fillByRow">The row instance to use to filter the data.</param>
        /// <returns></returns>
        public DataRow ShowModal(bool select, string fillMethod, DataRow fillByRow)
        {
            if (select && !m_SelectAdded)
            {
                // Inserted at position 0 so that "Select" is the first command. It is added once
                // per work item and stays for later calls.
                m_SelectAdded = true;
                this.m_MenuEntryContainer.Add(new UICommandDefinition("Select", ResourceManager.GetString("toolSelect"), Site + ".Tasks", 4, null, ""), 0);
            }

            // Chooses the unfiltered view when there is no fill method or no row, and the filtered
            // view otherwise.
            Control control = this.InitializeFilteredView(fillMethod, fillByRow);
            // On a modal window, the title is mandatory
            ISmartPartInfo smartPartInfo = ((ISmartPartInfoProvider)control).GetSmartPartInfo(typeof(SmartPartInfo));

            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.UICommandsSite = this.Site;
            info.UICommandDefinitions =  this.m_MenuEntryContainer;
            info.UICommandDefinitionAdapterService = MenuEntryAdapter;
            info.WorkItem = this;
            info.StartPosition = FormStartPosition.CenterParent;
            info.Modal = true;

            // The row description is appended to the title. With a null fillByRow the result
            // depends on what DataSetUtil.GetDescription returns for null.
            info.Title = smartPartInfo.Title + " " + DataSetUtil.GetDescription(fillByRow);

            // The modal form is obtained from the registered service, not from the
            // ModalShellService property.
            info.View = this.Services.Get<IModalViewService>().GetWorkWithModalView(this);
            // The control is added to Items before Show, so it belongs to this work item while the
            // window is open.
            this.Items.Add(control);
            this.Workspaces["window"].Show(control,info);

            // Show blocks because Modal is true, and DialogResult is read only after the window
            // closes. Any result other than OK returns null.
            if (info.DialogResult == DialogResult.OK)
            {
                // The control must implement IFilteredView here, or this cast throws.
                return ((IFilteredView)control).SelectedRow;

            }
            else
            {
                return null;
            }
        }

        /// <summary>Determines the control to be used as the Select list.
        /// If the fill<paramref name="method"/> and the fill<paramref name="row"/> are empty
        /// then no filter is set and the unfiltered view is returned.
        /// Otherwise the filtered view is user.</summary>
        /// <param name="fillMethod">Method to use when filling the view data.</param>
        /// <param name="fillByRow">The row instance to use to filter the data.</param>
        /// <returns></returns>
        private Control InitializeFilteredView(string fillMethod, DataRow fillByRow)
        {
            // Either a missing method or a missing row means no filter is applied.
            if (string.IsNullOrEmpty(fillMethod) || fillByRow == null)
            {
                if (m_UnfilteredView != null)
                {
                    IFilteredView filteredView = m_UnfilteredView as IFilteredView;
                    if (filteredView != null)
                    {
                        // A control that does not implement IFilteredView is returned as it is,
                        // without the selection-list mode.
                        filteredView.WorkWithMode = WorkWithMode.SelectionList;
                    }
                    return m_UnfilteredView;
                }
            }
            
            // Reached when filtering is requested, or when no unfiltered view exists.
            IFilteredView view = m_FilteredView as IFilteredView;
            
            if (view != null)
            {
                view.WorkWithMode = WorkWithMode.SelectionList;
                view.FillMethod = fillMethod;
                view.FillByRow = fillByRow;
                // The filtered view receives the fill method and row only when it implements
                // IFilteredView.
                return m_FilteredView;
            }

            // Used when the filtered view does not implement IFilteredView. This may return null
            // if both views are null.
            return m_UnfilteredView ?? m_FilteredView;
        }

        /// <summary>
        /// Gets the site to use when including Commands for this WorkItem
        /// </summary>
        /// <value>The site.</value>
        protected string Site
        {
            // A new GUID is made per instance, so each work item's commands live in their own site
            // and never mix with another instance's commands.
            get { return m_SiteGuid.ToString(); }
        }

		#endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the dataset to use as the work with dataset.
        /// </summary>
        /// <value>The data set.</value>
        public DataSet DataSet
        {
            // Uses the same "WorkWithDataSet" state key as the other work-with classes, so they
            // share the dataset through State.
            get { return State["WorkWithDataSet"] as DataSet; } 
            set { State["WorkWithDataSet"] = value; }
        }

        #endregion

        #region Private Properties

        Guid m_SiteGuid = System.Guid.NewGuid();
		private Control m_UnfilteredView;

        /// <summary>
        /// Accepts ModalForm
        /// </summary>
        private IModalViewService m_ModalShellService;

        /// <summary>
        /// Holds references for Detail and SelectionList Form menu entries
        /// </summary>
		private UICommandDefinitionContainer m_MenuEntryContainer;

        private System.Resources.ResourceManager m_ResourceManager;
		private Control m_FilteredView;
        private bool m_SelectAdded;
        #endregion
    }
}
