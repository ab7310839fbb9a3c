/*
 * Routes a pressed key to at most one shortcut command of a work item. ExecuteKeyCommand walks the
 * work item's Commands and keeps only ShortcutCommand instances whose ShortcutKeys equal the key
 * and whose Host resolves through WinFormUtil.GetRootParentControl to the given host. It executes
 * the first such match. The work item comes from the constructor or the WorkItem property; while
 * it is null, nothing happens.
 */
using Microsoft.Practices.CompositeUI;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI.Services
{
    //this class follow the builder pattern as it use an unsupported objectbuilder policies
    // see http://www.codeplex.com/CompositeWPF/WorkItem/View.aspx?WorkItemId=1475
    public class ShortcutCommandInvokerService
    {

        private WorkItem m_WorkItem;

        public ShortcutCommandInvokerService() {}

        public ShortcutCommandInvokerService(WorkItem workItem)
        {
            m_WorkItem = workItem;
        }

        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set {m_WorkItem = value;}
        }


        /// <summary>
        /// host is compared with the root parent of each command's Host, so callers pass the
        /// top-level control that received the key; commands without keys or without a Host are
        /// skipped.
        /// </summary>
        public void ExecuteKeyCommand(Keys shortcutKey, Control host)
        {
            if (m_WorkItem != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, Microsoft.Practices.CompositeUI.Commands.Command> commandPair in m_WorkItem.Commands)
                {
                    ShortcutCommand shortCutCommand = commandPair.Value as ShortcutCommand;

                    if (shortCutCommand != null)
                    {
                        if (shortCutCommand.ShortcutKeys != null)
                        {
                            // Keys is a flags enum, so the whole combination must match: a command
                            // bound to Control|S does not fire for S alone.
                            if (shortCutCommand.ShortcutKeys == shortcutKey)
                            {
                                if (shortCutCommand.Host != null)
                                {
                                    if (WinFormUtil.GetRootParentControl(shortCutCommand.Host) == host)
                                    {
                                        shortCutCommand.Execute();
                                        // Stops after the first match; if two commands share a key
                                        // and root control, which one runs depends on the
                                        // enumeration order of Commands.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
