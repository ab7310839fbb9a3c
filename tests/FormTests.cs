using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Example;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Constants;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class FormTests : IDisposable
    {
        private readonly Host host = new Host();

        public void Dispose()
        {
            host.Dispose();
        }

        private CustomerListController ShowList()
        {
            CustomerList list = host.Root.Items.AddNew<CustomerList>();
            list.Show(host.Root.Workspaces[GlobalWorkspaceNames.Main], null, null);
            foreach (KeyValuePair<string, object> item in list.Items)
                if (item.Value is CustomerListController) return (CustomerListController)item.Value;
            return null;
        }

        [Fact]
        public void WorkWithControllerOpensTheFormInEachModeAndEndsItsWorkItem()
        {
            CustomerListController controller = ShowList();
            DataTable store = CustomerDataSet.Store.Tables[0];
            List<string> displayed = new List<string>();
            host.Root.EventTopics["topic://Customers/BusinessComponentDisplayed/Customer"].Fired += delegate(object sender, EventArgs e) { displayed.Add(((ComponentEventArgs)e).ComponentName); };
            List<string[]> commands = new List<string[]>();
            host.WhenShown = delegate(HostForm form)
            {
                commands.Add(Host.ItemNames((ToolStrip)form.MenuEntrySite));
                ((Example.CustomerFormControl)form.Controls[0].Controls[0]).NameBox.Text = "Edsger";
                if (commands.Count == 1 || commands.Count == 3) Host.Click(form, GlobalCommandNames.SaveAndClose);
                else form.DialogResult = DialogResult.Cancel;
            };
            int rows = store.Rows.Count;

            Assert.Equal(DialogResult.OK, controller.Insert());
            DataRow inserted = store.Rows[store.Rows.Count - 1];
            Assert.Equal("Edsger", inserted["Name"]);
            Assert.Equal(rows + 1, store.Rows.Count);
            controller.Delete(store.Rows[0]);
            DataRow updated = controller.Update(store.Rows[0]);
            Assert.Equal("Edsger", store.Rows[0]["Name"]);
            Assert.Equal(store.Rows[0]["Id"], updated["Id"]);
            controller.View(store.Rows[1]);
            controller.Copy(store.Rows[1]);

            Assert.Contains(GlobalCommandNames.SaveAndNew, commands[0]);
            Assert.Contains(GlobalCommandNames.DeleteInstance, commands[1]);
            Assert.DoesNotContain(GlobalCommandNames.SaveAndNew, commands[2]);
            Assert.Contains(GlobalCommandNames.Save, commands[2]);
            Assert.Equal(new string[] { GlobalCommandNames.Close }, commands[3]);
            Assert.Contains(GlobalCommandNames.SaveAndNew, commands[4]);
            Assert.Equal(5, displayed.Count);
            Assert.All(host.FormWorkItems, delegate(WorkItem workItem) { Assert.Equal(WorkItemStatus.Terminated, workItem.Status); });
        }
    }
}
