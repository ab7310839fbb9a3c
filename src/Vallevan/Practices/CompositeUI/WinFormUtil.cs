using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI
{
    /// <summary>
    /// Helpers for finding the active work item and the top of a control tree.
    /// </summary>
    public static class WinFormUtil
    {
        /// <summary>
        /// Follows the active child work items down from workItem and returns the last one, or
        /// null when no child of workItem is active.
        /// </summary>
        public static WorkItem GetActiveWorkItem(WorkItem workItem)
        {
            foreach (KeyValuePair<string, object> item in workItem.Items)
            {
                WorkItem child = item.Value as WorkItem;
                if (child != null && child.Status == WorkItemStatus.Active)
                {
                    return GetActiveWorkItem(child) ?? child;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the topmost parent of control, or control itself when it has no parent.
        /// </summary>
        public static Control GetRootParentControl(Control control)
        {
            while (control.Parent != null)
            {
                control = control.Parent;
            }
            return control;
        }
    }
}
