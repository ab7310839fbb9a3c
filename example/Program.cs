/*
 * Builds the root work item with its services, the shell's tool strip as the main site, and the
 * MDI and window workspaces over the shell. It then runs the shell and shows the customer list in
 * the MDI workspace once the shell loads.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Vallevan.Practices.CompositeUI.BuilderStrategies;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Example
{
    /// <summary>
    /// Plays the application: the root work item with its services, a shell with the MDI and
    /// window workspaces, and the customer list in it.
    /// </summary>
    public static class Program
    {
        public static WorkItem CreateRootWorkItem(Form shell, ToolStrip shellToolStrip, IModalViewService modalViewService)
        {
            WorkItem root = new WorkItem();
            // Added before any item, since items are built up as they are added to Items.
            root.Builder.Strategies.Add(new OnBuiltUpStrategy());
            ToolbarAdapter adapter = new ToolbarAdapter();
            root.Services.Add<IBatchUpdateService>(new BatchUpdateService());
            root.Services.Add<IModalViewService>(modalViewService);
            root.Services.Add<IUICommandDefinitionToolbarAdapterService>(adapter);
            // One adapter serves under both keys.
            root.Services.Add<IWorkWithUICommandDefinitionService>(adapter);
            root.Services.Add<IUIMessageService>(new MessageService());
            // Given no permissions, this service refuses every context.
            root.Services.Add<IAuthorizationService>(new AuthorizationService());
            root.UIExtensionSites.RegisterSite(GlobalUIExtensionSiteNames.MainShellPanel, shellToolStrip);
            root.Workspaces.Add(new MdiWorkspace(shell), GlobalWorkspaceNames.Main);
            root.Workspaces.Add(new ExtendedWindowWorkspace(shell), GlobalWorkspaceNames.Window);
            return root;
        }

        [STAThread]
        public static void Main()
        {
            Form shell = new Form();
            shell.Text = "Customers";
            shell.Width = 640;
            shell.Height = 480;
            ToolStrip toolStrip = new ToolStrip();
            shell.Controls.Add(toolStrip);
            WorkItem root = CreateRootWorkItem(shell, toolStrip, new ModalViewService());
            shell.Load += delegate
            {
                // Runs inside Application.Run when the shell loads; adding CustomerList to Items
                // builds it up before Show puts it in the Main workspace.
                root.Items.AddNew<CustomerList>().Show(root.Workspaces[GlobalWorkspaceNames.Main], null, null);
            };
            Application.Run(shell);
        }
    }
}
