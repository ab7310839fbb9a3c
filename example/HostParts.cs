/*
 * Supplies the WinForms pieces the library takes as services: a modal host form and the service
 * that creates it, an adapter that turns command definitions into tool strip items, message boxes
 * for messages, and a fixed permission list. The host form passes its hosted control out through
 * the workspace events and hands key presses to the work item's shortcut service. The adapter
 * reuses or creates a command for each definition and registers each folder as a new site for
 * later definitions.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.Services;

namespace Example
{
    /// <summary>
    /// The form that hosts a smart part modally, with a tool strip for its commands; keys go to
    /// the work item's shortcut commands.
    /// </summary>
    public class HostForm : Form, IModalForm
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly Panel panel = new Panel();
        private readonly WorkItem workItem;
        private Control userControl;

        public HostForm(WorkItem workItem)
        {
            this.workItem = workItem;
            panel.Dock = DockStyle.Fill;
            // The Fill panel is added before the tool strip, so the strip is docked first and
            // keeps the top edge while the panel fills the rest.
            Controls.Add(panel);
            Controls.Add(toolStrip);
        }

        public event EventHandler<WorkspaceCancelEventArgs> WindowFormClosing;
        public event EventHandler<WorkspaceEventArgs> WindowFormClosed;
        public event EventHandler<WorkspaceEventArgs> WindowFormActivated;

        public object MenuEntrySite
        {
            get { return toolStrip; }
        }

        public Control UserControl
        {
            set
            {
                userControl = value;
                value.Dock = DockStyle.Fill;
                // The control is docked into the panel, and the last one set is the one the
                // workspace events report.
                panel.Controls.Add(value);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            if (WindowFormActivated != null) WindowFormActivated(this, new WorkspaceEventArgs(userControl));
            base.OnActivated(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(userControl);
            if (WindowFormClosing != null) WindowFormClosing(this, args);
            // A handler that sets Cancel on the workspace arguments stops the form from closing.
            e.Cancel = args.Cancel;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (WindowFormClosed != null) WindowFormClosed(this, new WorkspaceEventArgs(userControl));
            base.OnFormClosed(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            ShortcutCommandInvokerService shortcuts = workItem.Services.Get<ShortcutCommandInvokerService>();
            // The service is looked up on each key press; without one, the key only goes on to the
            // base handler.
            if (shortcuts != null) shortcuts.ExecuteKeyCommand(e.KeyData, this);
            base.OnKeyDown(e);
        }
    }

    public class ModalViewService : IModalViewService
    {
        public virtual IModalForm GetModalFormView(WorkItem workItem)
        {
            return new HostForm(workItem);
        }

        public IModalForm GetWorkWithModalView(WorkItem workItem)
        {
            // Work-with views use the same host form, so overriding GetModalFormView changes both.
            return GetModalFormView(workItem);
        }
    }

    /// <summary>
    /// Puts a tool strip item on its site for each definition, bound to the work item's command
    /// of that name; a folder becomes a drop-down that opens the child site "Site.Name".
    /// </summary>
    public class ToolbarAdapter : IUICommandDefinitionToolbarAdapterService, IWorkWithUICommandDefinitionService
    {
        public IUICommandDefinitionAdapterService UICommandDefinitionAdapterService
        {
            get { return this; }
        }

        public void AddElements(WorkItem workItem, IEnumerable<UICommandDefinition> menuEntryEnumerable, Control host)
        {
            foreach (UICommandDefinition definition in menuEntryEnumerable)
            {
                object site = workItem.UIExtensionSites[definition.Site];
                // A site is either an item collection, as registered for folders below, or a
                // ToolStrip such as the shell's, whose Items are used.
                ToolStripItemCollection items = site as ToolStripItemCollection ?? ((ToolStrip)site).Items;
                // A command already held under the definition's name is reused; otherwise a
                // ShortcutCommand for its keys and host is added under that name.
                Command command = workItem.Commands[definition.Name] ?? workItem.Commands.Add(new ShortcutCommand(definition.ShortcutKeys, host), definition.Name);
                if (definition.IsCategoryOrFolder)
                {
                    ToolStripDropDownButton folder = new ToolStripDropDownButton(definition.Text);
                    items.Add(folder);
                    // The folder's drop-down becomes site Site.Name: with Site "Main" and Name
                    // "Tasks", a later definition whose Site is "Main.Tasks" lands inside it, so
                    // the folder must come before such definitions.
                    workItem.UIExtensionSites.RegisterSite(definition.Site + "." + definition.Name, folder.DropDownItems);
                }
                else
                {
                    // A click calls Execute, which runs the handlers only while the command is
                    // enabled; the item is named after the definition.
                    items.Add(definition.Text, null, delegate { command.Execute(); }).Name = definition.Name;
                }
            }
        }
    }

    public class MessageService : IUIMessageService
    {
        public object MessageControl { get; set; }

        public void ShowInformation(Control control, string text)
        {
            MessageBox.Show(text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowWarning(Control control, string text)
        {
            MessageBox.Show(text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowError(Control control, string text)
        {
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void Clear()
        {
        }
    }

    /// <summary>Grants each permission it was given.</summary>
    public class AuthorizationService : IAuthorizationService
    {
        private readonly List<string> granted;

        public AuthorizationService(params string[] granted)
        {
            this.granted = new List<string>(granted);
        }

        public bool Authorize(IPrincipal principal, string context)
        {
            // Contains compares exactly, so a context passes only if that string was given to the
            // constructor; with none given, every context is refused.
            return granted.Contains(context);
        }
    }
}
