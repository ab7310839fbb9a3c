using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// A work item with its own ShortcutCommandInvokerService, so shortcut keys reach its own
    /// commands.
    /// </summary>
    public class ShortcutCommandWorkItem : WorkItem
    {
        protected override void InitializeServices()
        {
            base.InitializeServices();
            this.Services.Add<ShortcutCommandInvokerService>(new ShortcutCommandInvokerService(this));
        }
    }
}
