/*
 * Base work item for a view shown as an MDI child, whose command definitions are added to the
 * shell once and switched on and off with activation. Show runs Initialize once and shows the view
 * in a workspace. It then hooks the MdiClient holding the view so that closing the child
 * terminates the work item. OnActivated enables the command of every definition the container
 * enumerates; OnDeactivated makes them unavailable unless the active work item has a smart part in
 * the "window" workspace. OnBuiltUp must run before any of these, because it supplies the batch
 * update service they use.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Resources;
using System.ComponentModel;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    //This class doesn't follow the normal dependency injection pattern
    //because https://sourceforge.net/tracker/?func=detail&aid=1759967&group_id=146449&atid=764410
    [DesignerCategory("Code")]
    public abstract class MdiWorkItemBase : LocalCommandWorkItem
    {
        protected Control m_View;
        private UICommandDefinitionContainer m_MenuEntryContainer;
        private bool m_Initialized;
        private string m_Name;
        private ResourceManager m_ResourceManager;
        /// <summary>
        /// The view itself or its ancestor that sits directly in an MdiClient; ControlRemoved
        /// events are matched against it.
        /// </summary>
        private Control m_MdiSmartPart;
        private IBatchUpdateService m_BatchUpdateService;


        protected MdiWorkItemBase(string name, Control view)
        {
            m_MenuEntryContainer = new UICommandDefinitionContainer(this);
            m_Name = name;
            m_ResourceManager = ResourcesManager.Instance;
            m_View = view;
        }

        /// <summary>
        /// Until this runs, m_BatchUpdateService is null, and Initialize, OnActivated and
        /// OnDeactivated would fail.
        /// </summary>
        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            m_BatchUpdateService = Services.Get<IBatchUpdateService>();
        }

        protected ResourceManager ResourceManager
        {
            get { return m_ResourceManager; }
        }

        public UICommandDefinitionContainer UICommandDefinitionContainer
        {
            get { return m_MenuEntryContainer; }
        }

        /// <summary>
        /// Initialize comes first so the menu entries exist and the view is in Items before it is
        /// shown; the MdiClient hook comes after, since it needs the view to already have an
        /// MdiClient ancestor.
        /// </summary>
        public void Show(IWorkspace workspace)
        {
            Initialize();
            workspace.Show(m_View);
            AddTerminateEventForMdiClient(m_View);
        }

        public void Show(IWorkspace workspace, ISmartPartInfo info)
        {
            Initialize();
            workspace.Show(m_View, info);
            AddTerminateEventForMdiClient(m_View);
        }

        // Add an event to the parent container to make sure the work item will be terminate even if the control is closed directly  
        // the form/usercontrol is a child of an MdiClient
        private void AddTerminateEventForMdiClient(Control smartPart)
        {
            m_MdiSmartPart = GetMdiSmartPart(smartPart);
            if (m_MdiSmartPart == null)
            {
                throw new InvalidOperationException("The view does not have an MDI client as a parent");
            }
            // Closing the MDI child directly removes it from the MdiClient, and this handler
            // terminates the work item in that case too. A later Show does not add it twice.
            m_MdiSmartPart.Parent.ControlRemoved -= Parent_ControlRemoved;
            m_MdiSmartPart.Parent.ControlRemoved += Parent_ControlRemoved;
        }

        //find the first MdiClient in the parent hierarchy
        private Control GetMdiSmartPart(Control smartPart)
        {
            // Walks up the parents and returns the control whose parent is the MdiClient, not the
            // MdiClient itself. Example: a UserControl view inside a Form inside the MdiClient
            // returns that Form; a control with no MdiClient above it gives null.
            if (smartPart.Parent != null)
            {
                if (smartPart.Parent is MdiClient)
                {
                    return smartPart;
                }
                else
                {
                    return GetMdiSmartPart(smartPart.Parent);
                }
            }
            return null;
        }


        private void Parent_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Removal of other MDI children from the same MdiClient is ignored.
            if (e.Control == m_MdiSmartPart)
            {
                // The long-lived MdiClient lets go of this work item once its child is gone.
                ((Control)sender).ControlRemoved -= Parent_ControlRemoved;
                TerminateIfNotTerminated();
            }
        }

        private void TerminateIfNotTerminated()
        {
            // Guards against a second Terminate, e.g. when the work item was already terminated
            // before its child was removed.
            if (Status != WorkItemStatus.Terminated)
            {
                Terminate();
            }
        }

        

        /// <summary>
        /// Virtual so a derived work item can supply another adapter; by default it comes from
        /// IWorkWithUICommandDefinitionService.
        /// </summary>
        public virtual IUICommandDefinitionAdapterService MenuEntryAdapter
        {
            get { return Services.Get<IWorkWithUICommandDefinitionService>().UICommandDefinitionAdapterService; }
        }

        protected void Initialize()
        {
            // Runs once per instance; repeated Show calls go straight to showing the view.
            if (m_Initialized)
            {
                return;
            }

            // Begin and end are paired through finally so the batch update closes even if
            // AddElements throws; m_Initialized then stays false and the next Show tries again.
            m_BatchUpdateService.BeginUpdate();
            try
            {
                MenuEntryAdapter.AddElements(this, m_MenuEntryContainer, m_View);
            }
            finally
            {
                m_BatchUpdateService.EndUpdate();
            }

            // The view is registered under the work item's name only after its menu entries were
            // added.
            this.Items.Add(m_View, m_Name);
            m_Initialized = true;
        }

        protected override void OnActivated()
        {
            m_BatchUpdateService.BeginUpdate();
            try
            {
                // Each definition the container yields, folders included, is looked up in Commands
                // by its Name; only definitions that pass the container's filter are switched.
                foreach (UICommandDefinition item in m_MenuEntryContainer)
                {
                    this.Commands[item.Name].Status = CommandStatus.Enabled;
                }
            }
            finally
            {
                m_BatchUpdateService.EndUpdate();
            }

            base.OnActivated();
        }

        protected bool ActiveSmartPartInWindowWorkspace()
        {

            // True when no work item is active, or when one of the active work item's smart parts
            // is also shown in this work item's "window" workspace; false otherwise.
            WorkItem activeWorkItem = WinFormUtil.GetActiveWorkItem(RootWorkItem);
            
            if(activeWorkItem != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> activeSmartPart in activeWorkItem.SmartParts)
                {
                    foreach (Control window in Workspaces["window"].SmartParts)
                    {
                        if (window == activeSmartPart.Value)
                            return true;
                    }
                }
                return false;
            }
            return true;
        }

        protected override void OnDeactivated()
        {
            // Commands keep their state when the active smart part is shown in the "window"
            // workspace; otherwise each is marked Unavailable.
            if (!ActiveSmartPartInWindowWorkspace()) 
            {
                try
                {
                    m_BatchUpdateService.BeginUpdate();
                    foreach (UICommandDefinition item in m_MenuEntryContainer)
                    {
                        Commands[item.Name].Status = CommandStatus.Unavailable;
                    }
                }
                finally
                {
                    m_BatchUpdateService.EndUpdate();
                }
            }
            base.OnDeactivated();
        }

        public string Site
        {
            // A fixed site shared by every instance, unlike the GUID-based sites of the form
            // definitions.
            get { return "MainShellPanel"; }
        }

    }
}
