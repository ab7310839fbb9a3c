/*
 * Shows one instance in a new SimpleWorkItem per call, in the mode matching the action: Insert on
 * a fresh object from CreateInstance, Update, Delete, or Select for Display.
 */
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;

namespace Vallevan.Practices.CompositeUI.Controllers
{
    public abstract class SimpleWorkWithController<TSimpleType> : Controller
    {
        protected abstract ISimpleUserControl SmartPart { get; }

        protected abstract TSimpleType CreateInstance();

        public virtual void Insert()
        {
            this.Show(CreateInstance(), VallevanMode.Insert);
        }

        public virtual void Update(TSimpleType simpleType)
        {
            this.Show(simpleType, VallevanMode.Update);
        }

        public virtual void Delete(TSimpleType simpleType)
        {
            this.Show(simpleType, VallevanMode.Delete);
        }

        public virtual void Display(TSimpleType simpleType)
        {
            this.Show(simpleType, VallevanMode.Select);
        }

        protected void Show(TSimpleType simpleType, VallevanMode mode)
        {
            // The new work item gets the SmartPart value read during this call. It is added to
            // this controller's work item before Show, and that work item is then activated.
            WorkItems.SimpleWorkItem<TSimpleType> workItem = new WorkItems.SimpleWorkItem<TSimpleType>();
            workItem.SmartPart = this.SmartPart;
            this.WorkItem.Items.Add(workItem);

            workItem.Show(simpleType, mode);
            this.WorkItem.Activate();
        }
    }
}
