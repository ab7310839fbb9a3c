/*
 * Base for form controllers that save a form's data and then announce it. Update clears messages
 * and runs UpdateWithoutCatch, turning database and data errors into an error message and a false
 * result. UpdateWithoutCatch runs the subclass's DoUpdate, and only if that returns without
 * throwing, RaiseEvents publishes the instance DataSet on two event-broker topics.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Practices.CompositeUI.Services;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using Vallevan.Practices.CompositeUI.Constants;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Vallevan.Practices.CompositeUI.Controllers
{
    public abstract class FormControllerBase : Controller
    {
        public FormDefinition RootForm
        {
            get { return FormWorkItemBase.RootForm; }
        }

        public FormWorkItemBase FormWorkItemBase
        {
            // Throws InvalidCastException when the controller's work item is not a
            // FormWorkItemBase; RootForm depends on this cast too.
            get { return (FormWorkItemBase)base.WorkItem; }
        }

        public virtual bool Update(Control control)
        {
            IUIMessageService messageService = base.WorkItem.Services.Get<IUIMessageService>();

            // Exceptions other than the three caught types propagate to the caller with the
            // messages already cleared.
            messageService.Clear();

            try
            {
                this.UpdateWithoutCatch(control);
                return true;
            }
            catch (SqlException exc)
            {
                messageService.ShowError(control, exc.Message);
            }
            catch (DataException exc)
            {
                messageService.ShowError(control, exc.Message);
            }
            catch (DbException exc)
            {
                messageService.ShowError(control, exc.Message);
            }

            return false;
        }

        public virtual void UpdateWithoutCatch(Control control)
        {
            DoUpdate();
            RaiseEvents();
        }

        public abstract void DoUpdate();

        public void RaiseEvents()
        {
            // Needs the State entries InstanceDataSet and EventNameSpace and an ObjectName
            // extended property; a missing ObjectName throws NullReferenceException.
            DataSet localDataSet = (DataSet)base.State["InstanceDataSet"];
            string eventNameSpace = (string)base.State["EventNameSpace"];

            PropertyCollection collection = localDataSet.ExtendedProperties;
            ComponentEventArgs e = new ComponentEventArgs(collection["ObjectName"].ToString(), localDataSet);
            FireEvent(string.Format("topic://{0}/BusinessComponentUpdated/{1}", eventNameSpace, collection["ObjectName"]), e);
            FireEvent(string.Format("topic://{0}/BusinessComponentUpdated", eventNameSpace), e);
        }

        private void FireEvent(string topicName, ComponentEventArgs eventArgs)
        {
            // Topics not already registered on the work item are skipped silently.
            if (base.WorkItem.EventTopics.Contains(topicName))
            {
                base.WorkItem.EventTopics[topicName].Fire(this, eventArgs, base.WorkItem, PublicationScope.Global);
            }
        }
    }
}
