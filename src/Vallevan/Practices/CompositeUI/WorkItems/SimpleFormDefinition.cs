/*
 * Shows a simple user control in its work item's "window" workspace and then terminates that work
 * item. The first Show registers and initializes the control. It then fills the
 * ExtendedWindowSmartPartInfo the control provides with the command site, the visible commands for
 * the mode, the toolbar adapter and a modal view. Later calls only show the control again.
 */
using System;
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.Workspaces;
using Microsoft.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    public class SimpleFormDefinition
    {
        /// <summary>
        /// A per-instance GUID joined with the work item ID gives each definition its own command
        /// site.
        /// </summary>
        private string m_SiteGuid = Guid.NewGuid().ToString();
        private UICommandDefinitionContainer m_MenuEntries;
        private ISimpleUserControl m_Control;
        private WorkItem m_WorkItem;
        private IUICommandDefinitionAdapterService m_MenuEntryAdapterService;
        private bool m_Initialized;


        public SimpleFormDefinition(WorkItem workItem, ISimpleUserControl control)
        {
            m_WorkItem = workItem;
            m_Control = control;
            m_MenuEntries = new UICommandDefinitionContainer(m_WorkItem);
            m_MenuEntryAdapterService = workItem.Services.Get<IUICommandDefinitionToolbarAdapterService>();
        }

        public string Site
        {
            get { return m_SiteGuid + "." + m_WorkItem.ID; }
        }

        public UICommandDefinitionContainer UICommandDefinitionContainer
        {
            get { return m_MenuEntries; }
        }


        public void Show(VallevanMode mode)
        {
            if (!m_Initialized)
            {
                m_WorkItem.Items.Add(m_Control.Control);
                m_Control.Initialize(mode);

                // GetSmartPartInfo must return an ExtendedWindowSmartPartInfo, or this cast
                // throws; the settings are written into that instance, as the Show call below
                // passes no info of its own.
                ExtendedWindowSmartPartInfo smartPartInfo = (ExtendedWindowSmartPartInfo)m_Control.GetSmartPartInfo(typeof(ExtendedWindowSmartPartInfo));
                smartPartInfo.UICommandsSite = Site;
                smartPartInfo.UICommandDefinitions = new VisibleCommandEnumerable(mode, m_MenuEntries);
                smartPartInfo.UICommandDefinitionAdapterService = m_MenuEntryAdapterService;
                smartPartInfo.WorkItem = m_WorkItem;
                smartPartInfo.View = m_WorkItem.Services.Get<IModalViewService>().GetModalFormView(m_WorkItem);
                m_Initialized = true;
            }

            m_WorkItem.Workspaces["window"].Show(m_Control.Control);

            // Terminate runs as soon as Show returns, ending the work item after a single display.
            m_WorkItem.Terminate();
        }
    }
}
