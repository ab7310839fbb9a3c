/*
 * Exercises the Window workspace, an ExtendedWindowWorkspace that gives each smart part its own
 * form. The tests cover modeless showing, activation, hiding, applying smart part info and
 * cancellable closing, as well as modal showing inside a HostForm that carries toolbar commands.
 * They also cover Escape cancelling a dialog and window settings taken from
 * ExtendedWindowSmartPartInfo. The last test checks that a dialog info's principal reaches its
 * work item and that ValleVanSmartPartInfo titles a window in the Main workspace. Each test builds
 * its own Host and disposes it; FormTests reuses PressKey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Example;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Workspaces;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class WindowTests : IDisposable
    {
        private readonly Host host = new Host();

        public void Dispose()
        {
            host.Dispose();
        }

        private ExtendedWindowWorkspace Workspace
        {
            // Looked up from the root work item's workspaces each time it is read.
            get { return (ExtendedWindowWorkspace)host.Root.Workspaces[GlobalWorkspaceNames.Window]; }
        }

        public static void PressKey(Form form, Keys key)
        {
            // Invokes the protected Control.OnKeyDown through reflection, so the form's key
            // handling runs without focus or real input.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void ModelessWindowIsActivatedHiddenUpdatedAndClosed()
        {
            Control part = new Button();
            WorkItem holder = host.Root.Items.AddNew<WorkItem>();
            holder.Items.Add(part);
            List<string> events = new List<string>();
            Workspace.SmartPartActivated += delegate(object sender, WorkspaceEventArgs e) { events.Add("Activated"); };
            // The handler cancels when its entry is the second one recorded, which is the first
            // Closing. The first Close therefore leaves the part in place and the second removes
            // it.
            Workspace.SmartPartClosing += delegate(object sender, WorkspaceCancelEventArgs e) { events.Add("Closing"); e.Cancel = events.Count == 2; };
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Title = "Plain";

            Workspace.Show(part, info);
            Form form = Workspace.Windows[part];
            Assert.True(form.Visible);
            Assert.Equal("Plain", form.Text);
            // Activating the part makes its owner, holder, the active work item under the root.
            Workspace.Activate(part);
            Assert.Same(part, Workspace.ActiveSmartPart);
            Assert.Same(holder, WinFormUtil.GetActiveWorkItem(host.Root));
            // Hide keeps the form but makes it invisible.
            Workspace.Hide(part);
            Assert.False(form.Visible);
            ExtendedWindowSmartPartInfo applied = new ExtendedWindowSmartPartInfo();
            applied.Title = "Renamed";
            applied.Width = 321;
            applied.MaximizeBox = true;
            applied.Location = new Point(5, 6);
            // A full ExtendedWindowSmartPartInfo changes the existing form's title, width,
            // maximize box and location; a plain SmartPartInfo still updates its title.
            Workspace.ApplySmartPartInfo(part, applied);
            Assert.Equal("Renamed", form.Text);
            Assert.Equal(321, form.Width);
            Assert.True(form.MaximizeBox);
            Assert.Equal(new Point(5, 6), form.Location);
            Workspace.ApplySmartPartInfo(part, new SmartPartInfo("Notes", ""));
            Assert.Equal("Notes", form.Text);
            Workspace.Close(part);
            Assert.Contains(part, Workspace.SmartParts);
            Workspace.Close(part);

            Assert.DoesNotContain(part, Workspace.SmartParts);
            Assert.False(Workspace.Windows.ContainsKey(part));
            Assert.Equal(new string[] { "Activated", "Closing", "Closing" }, events);
        }

        [Fact]
        public void ModalWindowInAHostFormCarriesCommandsAndReturnsTheResult()
        {
            WorkItem workItem = host.Root.Items.AddNew<WorkItem>();
            // Getting the view directly also registers the work item with the host.
            HostForm hostForm = (HostForm)host.GetModalFormView(workItem);
            Control part = new Panel();
            workItem.Items.Add(part);
            string[] shown = null;
            hostForm.Shown += delegate
            {
                // BeginInvoke defers this until Shown has returned and the modal loop runs.
                // host.WhenShown is not set in this test, so this handler alone closes the form
                // with OK.
                hostForm.BeginInvoke((MethodInvoker)delegate
                {
                    shown = Host.ItemNames((ToolStrip)hostForm.MenuEntrySite);
                    hostForm.DialogResult = DialogResult.OK;
                });
            };
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Modal = true;
            info.Title = "Host";
            // The given HostForm becomes the window. Its tool strip is registered as HostSite on
            // the work item, and the basic form commands are placed on it through the
            // ToolbarAdapter.
            info.View = hostForm;
            info.WorkItem = workItem;
            info.UICommandsSite = "HostSite";
            info.UICommandDefinitions = StandardCommandDefinitions.GetBasicFormCommands("HostSite");
            info.UICommandDefinitionAdapterService = new ToolbarAdapter();

            // Show returns once the modal form closes. The result is then in info.DialogResult and
            // the part is gone from the workspace.
            Workspace.Show(part, info);

            Assert.Equal(DialogResult.OK, info.DialogResult);
            Assert.Equal("Host", hostForm.Text);
            Assert.Equal(new string[] { "SaveAndClose", "Save" }, shown);
            Assert.Same(hostForm.MenuEntrySite, workItem.UIExtensionSites["HostSite"]);
            Assert.Empty(Workspace.SmartParts);
        }

        [Fact]
        public void EscapeCancelsAModalWindow()
        {
            Control part = new Panel();
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Modal = true;
            // The view is created before WhenShown is assigned; Host reads the callback only when
            // the form appears.
            info.View = host.GetModalFormView(host.Root);
            host.WhenShown = delegate(HostForm form) { PressKey(form, Keys.Escape); };

            Workspace.Show(part, info);

            Assert.Equal(DialogResult.Cancel, info.DialogResult);
        }

        [Fact]
        public void WindowSettingsReachTheFormAndTheDialogPrincipalIsTheWorkItems()
        {
            Control part = new Panel();
            ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
            info.Width = 400;
            info.Height = 300;
            info.ControlBox = true;
            info.MinimizeBox = true;
            info.StartPosition = FormStartPosition.Manual;
            info.Location = new Point(10, 20);
            WorkItem workItem = new WorkItem();
            ModalFormDialogSmartPartInfo dialogInfo = new ModalFormDialogSmartPartInfo();
            dialogInfo.WorkItem = workItem;
            IPrincipal principal = new GenericPrincipal(new GenericIdentity("ann"), new string[0]);

            Workspace.Show(part, info);
            // The principal is set after the work item and still reaches it.
            dialogInfo.Principal = principal;
            Control stock = new Panel();
            // The Main workspace titles the window from ValleVanSmartPartInfo.Title.
            host.Root.Workspaces[GlobalWorkspaceNames.Main].Show(stock, new ValleVanSmartPartInfo() { Title = "Stock levels" });

            Form form = Workspace.Windows[part];
            Assert.Equal(new Size(400, 300), form.Size);
            Assert.True(form.ControlBox && form.MinimizeBox && !form.MaximizeBox);
            Assert.Equal(FormStartPosition.Manual, form.StartPosition);
            Assert.Equal(new Point(10, 20), form.Location);
            Assert.Same(principal, workItem.Principal);
            Assert.Equal("Stock levels", stock.FindForm().Text);
            // For a Width of 400, ChildWidth is 390.
            Assert.Equal(390, new ValleVanSmartPartInfo() { Width = 400 }.ChildWidth);
        }
    }
}
