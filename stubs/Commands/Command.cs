// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public enum CommandStatus { Enabled, Disabled, Unavailable }

    /// <summary>A named action of a work item; its handlers run only while it is enabled.</summary>
    public class Command
    {
        public event EventHandler ExecuteAction;

        public CommandStatus Status { get; set; }

        public void Execute()
        {
            if (Status == CommandStatus.Enabled && ExecuteAction != null) ExecuteAction(this, EventArgs.Empty);
        }
    }
}
