using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;

namespace Vallevan.Practices.CompositeUI.Services
{
    
    
    /// <summary>
    /// Looks up the IModalForm views that a work item provides.
    /// </summary>
    public interface IModalViewService
    {
        /// <summary>
        /// Gets a modal form view from a workitem.
        /// </summary>
        /// <param name="workItem">Workitem to search</param>
        /// <returns>The modal form</returns>
        IModalForm GetModalFormView(WorkItem workItem);
        /// <summary>
        /// Same lookup, for the work-with view of the work item.
        /// </summary>
        IModalForm GetWorkWithModalView(WorkItem workItem);

    }
}
