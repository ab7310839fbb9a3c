/*
 * Describes one form shown through a work item: its control, name, title, event namespace and a
 * container of command definitions for its toolbar. Show first fires the
 * BusinessComponentDisplayed event topics. It then registers and initializes the control and opens
 * it in the work item's "window" workspace as a modal view, returning the dialog result held by
 * the smart part info. GetControl and AddToContainer locate child controls by name inside the
 * form's control.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Vallevan.Practices.CompositeUI.Workspaces;
using System.Data;
using Vallevan.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    public class FormDefinition
    {
        /// <summary>
        /// A new GUID per instance makes Site unique, so two forms with the same name get separate
        /// command sites.
        /// </summary>
        private string m_SiteGuid = Guid.NewGuid().ToString();
        private UICommandDefinitionContainer m_MenuEntries;
        private Control m_Control;
        private FormWorkItemBase m_WorkItem;
        private string m_FormName;
        private string m_FormTitle;
        private string m_EventNamespace;
        private IUICommandDefinitionAdapterService m_MenuEntryAdapterService;


        public FormDefinition(FormWorkItemBase workItem, Control control, string formName, string formTitle, string eventNamespace)
        {
            m_WorkItem = workItem;
            m_FormName = formName;
            m_Control = control;
            m_FormTitle = formTitle;
            m_EventNamespace = eventNamespace;
            // The container is bound to this work item, so the definitions it enumerates get the
            // work item ID as ContextName.
            m_MenuEntries = new UICommandDefinitionContainer(workItem);
            m_MenuEntryAdapterService = workItem.Services.Get<IUICommandDefinitionToolbarAdapterService>();
            // Stores the namespace in the shared work item state under "EventNameSpace"; a second
            // FormDefinition on the same work item overwrites it.
            workItem.State["EventNameSpace"] = m_EventNamespace;
        }
        public BindingSource GetBindingSource(string bindingSourceName)
        {
            // Items are keyed by form name and binding source name joined with "|", e.g.
            // "Customer|ordersSource"; changing FormName changes which entries are found.
            return (BindingSource)m_WorkItem.Items[FormName + "|" + bindingSourceName];
        }

        public string EventNamespace
        {
            get { return m_EventNamespace; }
        }

        public string Site
        {
            get { return m_SiteGuid + "." + m_FormName; }
        }

        public UICommandDefinitionContainer UICommandDefinitionContainer
        {
            get { return m_MenuEntries; }
        }

        public string FormName
        {
            get { return m_FormName; }
            set { m_FormName = value; }
        }

        public DialogResult Show(VallevanMode mode, DataRow foreignKeys, bool isCopy)
        {
            RaiseEvents();
            // The events go out before the control is initialized or shown.
            return ShowInWorkspace(mode, foreignKeys, isCopy, true);
        }

        private DialogResult ShowInWorkspace(VallevanMode mode, DataRow foreignKeys, bool isCopy, bool modal)
        {
            // The control must implement IBusinessComponentUserControl, or the cast that follows
            // throws InvalidCastException.
            m_WorkItem.Items.Add(m_Control);
            ((IBusinessComponentUserControl)m_Control).Initialize(mode, foreignKeys, isCopy);
            ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.UICommandsSite = Site;
            smartPartInfo.UICommandDefinitions = new VisibleCommandEnumerable(mode, m_MenuEntries);
            smartPartInfo.UICommandDefinitionAdapterService = m_MenuEntryAdapterService;
            smartPartInfo.WorkItem = m_WorkItem;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            smartPartInfo.Modal = modal;
            smartPartInfo.Title = m_FormTitle;

            IModalViewService modalViewService = m_WorkItem.Services.Get<IModalViewService>();

            smartPartInfo.View = modalViewService.GetModalFormView(m_WorkItem);

            m_WorkItem.Workspaces["window"].Show(m_Control, smartPartInfo);
            // Read after the workspace's Show returns, so it holds whatever result the workspace
            // stored in smartPartInfo.
            return smartPartInfo.DialogResult;
        }

        private void RaiseEvents()
        {
            PropertyCollection col = m_WorkItem.DataSet.ExtendedProperties;
            ComponentEventArgs args = new ComponentEventArgs(col["ObjectName"].ToString(), m_WorkItem.DataSet);
            FireEvent(String.Format("topic://{0}/BusinessComponentDisplayed/{1}", EventNamespace, col["ObjectName"]), args);
            FireEvent(String.Format("topic://{0}/BusinessComponentDisplayed", EventNamespace), args);
        }
        private void FireEvent(string topicName, ComponentEventArgs eventArgs)
        {
            // A topic not yet present in EventTopics is skipped, with nothing raised.
            if (m_WorkItem.EventTopics.Contains(topicName))
            {
                m_WorkItem.EventTopics[topicName].Fire(this, eventArgs, m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
        }

        public Control Control
        {
            get { return m_Control; }
        }

        /// <summary>
        /// Searches all descendants of the form's control and demands exactly one match; zero or
        /// several matches throw InvalidOperationException, e.g. "There is 2 control(s) with name =
        /// panel".
        /// </summary>
        public Control GetControl(string name)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");

            Control[] controls = m_Control.Controls.Find(name, true);
            if (controls.Length != 1)
            {
                throw new InvalidOperationException(String.Format("There is {0} control(s) with name = {1}", controls.Length, name));
            }
            return controls[0];
        }

        public void AddToContainer(string name, Control control)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            Guard.ArgumentNotNull(control, "control");
            // The named control must exist exactly once; the new control becomes its child.
            GetControl(name).Controls.Add(control);        
        }
      
    }
}
