/*
 * Builds the example application's root work item around a visible shell form, and hands itself in
 * as the modal view service that supplies HostForms. Each form it supplies is recorded with its
 * work item and, once displayed, runs WhenShown; this is how tests answer modal dialogs that would
 * otherwise block. Messages is registered as the UI message service and records errors and Clear
 * calls. The assembly attributes turn off parallel test runs, since tests touch static data such
 * as CustomerDataSet.Store. They also declare TestModule with its Core and Data dependencies,
 * which ModuleTests reads back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Example;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Module("TestModule")]
[assembly: ModuleDependency("Core")]
[assembly: ModuleDependency("Data")]

namespace Vallevan.Practices.CompositeUI.Tests
{
    /// <summary>
    /// The example's application parts around a shown shell; each modal host form runs the
    /// test's action once it is shown.
    /// </summary>
    public class Host : ModalViewService, IDisposable
    {
        public readonly Form Shell = new Form();
        public readonly ToolStrip ShellToolStrip = new ToolStrip();
        public readonly WorkItem Root;
        public readonly List<WorkItem> FormWorkItems = new List<WorkItem>();
        public readonly List<HostForm> Forms = new List<HostForm>();
        public readonly Messages Messages = new Messages();
        public Action<HostForm> WhenShown;

        public Host()
        {
            // The tool strip is placed on the shell before the root work item is built with it,
            // and the shell is shown last.
            Shell.Controls.Add(ShellToolStrip);
            Root = Program.CreateRootWorkItem(Shell, ShellToolStrip, this);
            Root.Services.Add<IUIMessageService>(Messages);
            Shell.Show();
        }

        public override IModalForm GetModalFormView(WorkItem workItem)
        {
            HostForm form = (HostForm)base.GetModalFormView(workItem);
            FormWorkItems.Add(workItem);
            Forms.Add(form);
            // WhenShown is read when the form appears, not when it is created, so a test may
            // assign it after getting the view, as EscapeCancelsAModalWindow does.
            form.Shown += delegate { if (WhenShown != null) WhenShown(form); };
            return form;
        }

        public static void Click(HostForm form, string commandName)
        {
            ((ToolStrip)form.MenuEntrySite).Items[commandName].PerformClick();
        }

        public static string[] ItemNames(ToolStrip toolStrip)
        {
            List<string> names = new List<string>();
            foreach (ToolStripItem item in toolStrip.Items) names.Add(item.Name);
            return names.ToArray();
        }

        public void Dispose()
        {
            Shell.Dispose();
            // Processes pending window messages after the shell is disposed.
            Application.DoEvents();
        }
    }

    public class Messages : IUIMessageService
    {
        public readonly List<string> Errors = new List<string>();
        public int Cleared;
        public object MessageControl { get; set; }
        public void ShowInformation(Control control, string text) { }
        public void ShowWarning(Control control, string text) { }
        public void ShowError(Control control, string text) { Errors.Add(text); }
        public void Clear() { Cleared++; }
    }
}
