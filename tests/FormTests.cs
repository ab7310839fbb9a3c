/*
 * Drives the example's customer forms, simple object forms, selection lists and MDI lists through
 * a Host that builds the application's root work item around a visible shell. xUnit creates a new
 * FormTests, and so a new Host, for each test, and Dispose tears it down afterwards. A modal form
 * blocks inside the call that opens it, so each test assigns host.WhenShown first. That callback
 * runs as each host form appears, records what the form offers, and closes it by clicking a
 * command, setting DialogResult or pressing a key. Assertions after the calls then check the
 * recorded entries, one per form, in opening order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Example;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Practices.CompositeUI.Constants;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class FormTests : IDisposable
    {
        /// <summary>
        /// Built per test instance, so each test starts with its own shell and root work item.
        /// </summary>
        private readonly Host host = new Host();

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Returns the first item of type T in the order the work item's Items enumerate, or
        /// default(T) when none matches; a null item never matches, because "is" is false for null.
        /// </summary>
        private static T Find<T>(WorkItem workItem)
        {
            foreach (KeyValuePair<string, object> item in workItem.Items)
                if (item.Value is T) return (T)item.Value;
            return default(T);
        }

        /// <summary>
        /// Shows a new CustomerList in the Main workspace with no filter arguments, then looks its
        /// controller up among the list's own items, after Show has run.
        /// </summary>
        private CustomerListController ShowList()
        {
            CustomerList list = host.Root.Items.AddNew<CustomerList>();
            list.Show(host.Root.Workspaces[GlobalWorkspaceNames.Main], null, null);
            return Find<CustomerListController>(list);
        }

        [Fact]
        public void WorkWithControllerOpensTheFormInEachModeAndEndsItsWorkItem()
        {
            CustomerListController controller = ShowList();
            DataTable store = CustomerDataSet.Store.Tables[0];
            List<string> displayed = new List<string>();
            // The test opens six forms below and expects six of these Customer Displayed events.
            host.Root.EventTopics["topic://Customers/BusinessComponentDisplayed/Customer"].Fired += delegate(object sender, EventArgs e) { displayed.Add(((ComponentEventArgs)e).ComponentName); };
            List<string[]> commands = new List<string[]>();
            // Forms arrive here in call order: Insert, Delete, Update, View, Copy and a second
            // Update, so commands[i] holds the toolbar item names of the i-th form.
            host.WhenShown = delegate(HostForm form)
            {
                commands.Add(Host.ItemNames((ToolStrip)form.MenuEntrySite));
                ((Example.CustomerFormControl)form.Controls[0].Controls[0]).NameBox.Text = "Edsger";
                // The typed name goes into every form, but only forms one and three (the Insert
                // and the first Update) are saved with SaveAndClose; all others are cancelled, so
                // only those two writes reach the store.
                if (commands.Count == 1 || commands.Count == 3) Host.Click(form, GlobalCommandNames.SaveAndClose);
                else form.DialogResult = DialogResult.Cancel;
            };
            // Row count before the insert, so the test can show that Insert added exactly one row.
            int rows = store.Rows.Count;

            // The saved Insert returns OK, and the new row is the last one in the store's first
            // table.
            Assert.Equal(DialogResult.OK, controller.Insert());
            DataRow inserted = store.Rows[store.Rows.Count - 1];
            Assert.Equal("Edsger", inserted["Name"]);
            Assert.Equal(rows + 1, store.Rows.Count);
            // The Delete form is cancelled, so Delete returns Cancel.
            Assert.Equal(DialogResult.Cancel, controller.Delete(store.Rows[0]));
            // A saved Update returns the edited row; its Id matches store row 0, which now holds
            // the typed name.
            DataRow updated = controller.Update(store.Rows[0]);
            Assert.Equal("Edsger", store.Rows[0]["Name"]);
            Assert.Equal(store.Rows[0]["Id"], updated["Id"]);
            // View returns nothing to check, but its form is the fourth entry in commands.
            controller.View(store.Rows[1]);
            Assert.Equal(DialogResult.Cancel, controller.Copy(store.Rows[1]));
            // The second Update is cancelled, and a cancelled Update gives null instead of a row.
            Assert.Null(controller.Update(store.Rows[0]));

            // Insert and Copy offer SaveAndNew, Delete offers DeleteInstance, Update offers Save
            // without SaveAndNew, and View offers exactly one item, Close.
            Assert.Contains(GlobalCommandNames.SaveAndNew, commands[0]);
            Assert.Contains(GlobalCommandNames.DeleteInstance, commands[1]);
            Assert.DoesNotContain(GlobalCommandNames.SaveAndNew, commands[2]);
            Assert.Contains(GlobalCommandNames.Save, commands[2]);
            Assert.Equal(new string[] { GlobalCommandNames.Close }, commands[3]);
            Assert.Contains(GlobalCommandNames.SaveAndNew, commands[4]);
            Assert.Equal(6, displayed.Count);
            // Every form's work item ends terminated, whether its form was saved or cancelled.
            Assert.All(host.FormWorkItems, delegate(WorkItem workItem) { Assert.Equal(WorkItemStatus.Terminated, workItem.Status); });
        }

        /// <summary>
        /// Form controller whose DoUpdate throws whatever Error holds, so the test can drive
        /// FormControllerBase.Update through its failure handling.
        /// </summary>
        public class FailingController : FormControllerBase
        {
            /// <summary>
            /// Static, so the test sets it right before each Update call; the assembly's
            /// CollectionBehavior setting runs tests one at a time.
            /// </summary>
            public static Exception Error;

            public override void DoUpdate()
            {
                throw Error;
            }
        }

        [Fact]
        public void SavingPublishesUpdatedOrShowsTheDataError()
        {
            // The form work item is created directly, with no list controller, and its root
            // control is initialised in Insert mode so the root table has a row to fill.
            CustomerFormWorkItem form = host.Root.Items.AddNew<CustomerFormWorkItem>();
            ((IBusinessComponentUserControl)form.RootForm.Control).Initialize(VallevanMode.Insert, null, false);
            DataSetUtil.GetRootTable(form.DataSet).Rows[0]["Name"] = "Barbara";
            List<string> updated = new List<string>();
            // The general Updated topic records the component name it carries, and the Customer
            // topic records a fixed marker, so the list shows the order in which the two fire.
            host.Root.EventTopics["topic://Customers/BusinessComponentUpdated"].Fired += delegate(object sender, EventArgs e) { updated.Add(((ComponentEventArgs)e).ComponentName); };
            host.Root.EventTopics["topic://Customers/BusinessComponentUpdated/Customer"].Fired += delegate(object sender, EventArgs e) { updated.Add("Customer topic"); };
            FailingController failing = form.Items.AddNew<FailingController>();

            // Saving through the form's real controller returns true; the newest row, found by
            // sorting on Id descending, holds the new name.
            Assert.True(Find<CustomerFormController>(form).Update(form.RootForm.Control));
            Assert.Equal("Barbara", CustomerDataSet.Store.Tables[0].Select("", "Id DESC")[0]["Name"]);
            // A ConstraintException is handled: Update returns false and passes the exception's
            // message to the message service's ShowError.
            FailingController.Error = new ConstraintException("Name is taken");
            Assert.False(failing.Update(form.RootForm.Control));
            // An exception of any other type leaves Update and reaches the caller.
            FailingController.Error = new InvalidOperationException("not shown");
            Assert.Throws<InvalidOperationException>(delegate { failing.Update(form.RootForm.Control); });

            // Only the successful save published, with the Customer topic firing before the
            // general one; neither failing Update added an entry.
            Assert.Equal(new string[] { "Customer topic", "Customer" }, updated);
            Assert.Equal(new string[] { "Name is taken" }, host.Messages.Errors);
            // The message service was cleared three times over the three Update calls.
            Assert.Equal(3, host.Messages.Cleared);
        }

        [Fact]
        public void FormControlsAreFoundByAUniqueName()
        {
            // GetControl searches the form's nested controls. The NameBox is found by "Name" until
            // a second control named Name sits inside the panel, after which the name is no longer
            // unique and the lookup throws. An unknown name throws InvalidOperationException and
            // an empty name throws ArgumentException.
            FormDefinition form = host.Root.Items.AddNew<CustomerFormWorkItem>().RootForm;
            Panel panel = new Panel();
            panel.Name = "Panel";
            form.Control.Controls.Add(panel);
            // AddToContainer puts the Label inside the control named Panel, so the panel ends up
            // with one child.
            form.AddToContainer("Panel", new Label());

            Assert.Same(((CustomerFormControl)form.Control).NameBox, form.GetControl("Name"));
            Assert.Single(panel.Controls);
            Assert.Throws<InvalidOperationException>(delegate { form.GetControl("Missing"); });
            panel.Controls.Add(new TextBox() { Name = "Name" });
            Assert.Throws<InvalidOperationException>(delegate { form.GetControl("Name"); });
            Assert.Throws<ArgumentException>(delegate { form.GetControl(""); });
        }

        /// <summary>
        /// Plain object edited by the simple forms; Text shows which instance reached the
        /// controller.
        /// </summary>
        public class Note
        {
            public string Text;
        }

        /// <summary>
        /// Minimal simple user control: it stores the mode it was initialised with, and returns the
        /// same modal Info for any requested smart part info type.
        /// </summary>
        public class NoteControl : UserControl, ISimpleUserControl
        {
            public readonly ExtendedWindowSmartPartInfo Info = new ExtendedWindowSmartPartInfo();
            public VallevanMode Mode;
            public NoteControl() { Info.Modal = true; }
            public Control Control { get { return this; } }
            public void Initialize(VallevanMode mode) { Mode = mode; }
            public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) { return Info; }
        }

        public class NoteWorkWith : SimpleWorkWithController<Note>
        {
            /// <summary>
            /// Returns a new control on each read.
            /// </summary>
            protected override ISimpleUserControl SmartPart { get { return new NoteControl(); } }
            /// <summary>
            /// Insert starts from this instance, which is why the first recorded call is "Insert
            /// new".
            /// </summary>
            protected override Note CreateInstance() { return new Note() { Text = "new" }; }
        }

        public class NoteController : SimpleController<Note>
        {
            /// <summary>
            /// Each data operation is recorded as its verb followed by the note's Text.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            protected override void Insert(Note note) { Calls.Add("Insert " + note.Text); }
            protected override void Update(Note note) { Calls.Add("Update " + note.Text); }
            protected override void Delete(Note note) { Calls.Add("Delete " + note.Text); }
        }

        [Fact]
        public void SimpleObjectsOpenTheirFormAndReachTheirController()
        {
            NoteWorkWith workWith = host.Root.Items.AddNew<NoteWorkWith>();
            List<string> calls = new List<string>();
            host.WhenShown = delegate(HostForm form)
            {
                // The newest form work item belongs to the form just shown, so the controller
                // added here works on that form's note.
                WorkItem workItem = host.FormWorkItems[host.FormWorkItems.Count - 1];
                NoteController controller = workItem.Items.AddNew<NoteController>();
                VallevanMode mode = ((NoteControl)form.Controls[0].Controls[0]).Mode;
                // Display opens in Select mode. Pressing Enter there runs the Close command, which
                // the extra handler records.
                if (mode == VallevanMode.Select)
                {
                    workItem.Commands[GlobalCommandNames.Close].ExecuteAction += delegate { calls.Add("Enter closes"); };
                    WindowTests.PressKey(form, Keys.Enter);
                }
                // As the expected list shows, Update(mode) records Insert in Insert mode and
                // Update in the Update, Delete and Select modes; Delete mode also calls Delete.
                controller.Update(mode);
                if (mode == VallevanMode.Delete) controller.Delete();
                calls.AddRange(controller.Calls);
                // Toolbar names joined by commas: Insert offers SaveAndClose and SaveAndNew,
                // Update only SaveAndClose, Delete DeleteInstance, and Select Close.
                calls.Add(string.Join(",", Host.ItemNames((ToolStrip)form.MenuEntrySite)));
                form.DialogResult = DialogResult.Cancel;
            };

            // Each call opens one form, so for each form the list holds its controller calls
            // followed by its toolbar names.
            workWith.Insert();
            workWith.Update(new Note() { Text = "a" });
            workWith.Delete(new Note() { Text = "b" });
            workWith.Display(new Note() { Text = "c" });

            Assert.Equal(new string[] { "Insert new", "SaveAndClose,SaveAndNew", "Update a", "SaveAndClose", "Update b", "Delete b", "DeleteInstance", "Enter closes", "Update c", "Close" }, calls);
            Assert.All(host.FormWorkItems, delegate(WorkItem workItem) { Assert.Equal(WorkItemStatus.Terminated, workItem.Status); });
        }

        /// <summary>
        /// Filtered view for the test: its setters record what the selection list pushes in, and
        /// SelectedRow returns whatever the test put in Row.
        /// </summary>
        public class PickView : UserControl, IFilteredView, ISmartPartInfoProvider
        {
            public string Method;
            public DataRow ByRow;
            public DataRow Row;
            /// <summary>
            /// Starts as WorkWith, so the test can see the list switch it to SelectionList.
            /// </summary>
            public WorkWithMode Mode = WorkWithMode.WorkWith;
            public WorkWithMode WorkWithMode { set { Mode = value; } }
            public string FillMethod { set { Method = value; } }
            public DataRow FillByRow { set { ByRow = value; } }
            public DataRow SelectedRow { get { return Row; } }
            public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) { return new SmartPartInfo("Pick", ""); }
        }

        [Fact]
        public void SelectionListReturnsTheChosenRowOnOkOnly()
        {
            // The list takes the filtered view first and the unfiltered one second; only the
            // unfiltered view has a selected row.
            PickView filtered = new PickView();
            PickView unfiltered = new PickView();
            DataRow row = CustomerDataSet.Store.Tables[0].Rows[0];
            unfiltered.Row = row;
            SelectionListWorkItemBase list = (SelectionListWorkItemBase)host.Root.Items.Add(new SelectionListWorkItemBase(filtered, unfiltered));
            List<object> seen = new List<object>();
            // Each shown form adds three entries: the view, the title and the names in the first
            // toolbar item's drop-down. The first form brings the count to three and is accepted
            // with OK; the second is left with Escape.
            host.WhenShown = delegate(HostForm form)
            {
                seen.Add(form.Controls[0].Controls[0]);
                seen.Add(form.Text);
                seen.Add(string.Join(",", Host.ItemNames(((ToolStripDropDownButton)((ToolStrip)form.MenuEntrySite).Items[0]).DropDown)));
                if (seen.Count == 3) form.DialogResult = DialogResult.OK;
                else WindowTests.PressKey(form, Keys.Escape);
            };

            // Without a filter method the unfiltered view is shown, and OK returns its selected
            // row.
            Assert.Same(row, list.ShowModal(true, null, null));
            // With a filter method the filtered view is shown and receives the method and the row;
            // Escape closes it and ShowModal returns null.
            Assert.Null(list.ShowModal(true, "ByCustomer", row));

            // Both forms offer only Select, but the filtered form's title differs.
            Assert.Equal(new object[] { unfiltered, "Pick ", "Select", filtered, "Pick For 1 ", "Select" }, seen);
            Assert.Equal(WorkWithMode.SelectionList, unfiltered.Mode);
            Assert.Equal("ByCustomer", filtered.Method);
            Assert.Same(row, filtered.ByRow);
        }

        /// <summary>How many handlers the control's ControlRemoved event holds.</summary>
        private static int ControlRemovedHandlers(Control control)
        {
            System.Reflection.BindingFlags nonPublic = System.Reflection.BindingFlags.NonPublic;
            // Control keeps its event keys in private static fields; the first field whose name
            // contains ControlRemoved serves as the key into the control's Events list.
            foreach (System.Reflection.FieldInfo field in typeof(Control).GetFields(System.Reflection.BindingFlags.Static | nonPublic))
            {
                if (!field.Name.Contains("ControlRemoved")) continue;
                System.ComponentModel.EventHandlerList events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", System.Reflection.BindingFlags.Instance | nonPublic).GetValue(control, null);
                // The key is read from a static field, hence the null instance; a missing entry
                // means no handlers, which gives 0.
                Delegate handlers = events[field.GetValue(null)];
                return handlers == null ? 0 : handlers.GetInvocationList().Length;
            }
            // When no key field matches, the result is -1, which is kept apart from 0 handlers.
            return -1;
        }

        public class ProviderView : UserControl, ISmartPartInfoProvider
        {
            /// <summary>
            /// Titles the provider's window "Provider".
            /// </summary>
            public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) { return new SmartPartInfo("Provider", ""); }
        }

        /// <summary>
        /// Declares nothing of its own, so the test exercises DataProviderWorkItemBase as it
        /// stands.
        /// </summary>
        public class Provider : DataProviderWorkItemBase<ProviderView>
        {
        }

        [Fact]
        public void MdiListsEnableTheirCommandsWhileActiveAndEndWithTheirWindow()
        {
            IWorkspace main = host.Root.Workspaces[GlobalWorkspaceNames.Main];
            CustomerList list = host.Root.Items.AddNew<CustomerList>();
            list.Show(main, null, null);
            // Shell item count after the first Show. Showing the list again, showing the provider
            // and activating the list together add two items.
            int shellItems = host.ShellToolStrip.Items.Count;
            list.Show(main, null, null);
            Provider provider = host.Root.Items.AddNew<Provider>();
            provider.Show(main);
            Command insert = list.Commands[GlobalCommandNames.Insert];
            Command refresh = provider.Commands[GlobalCommandNames.Refresh];

            // Straight after the provider is shown, its Refresh is enabled and the list's Insert
            // is not; activating the list swaps the two.
            Assert.Equal(CommandStatus.Unavailable, insert.Status);
            Assert.Equal(CommandStatus.Enabled, refresh.Status);
            main.Activate(list.View);
            Assert.Equal(CommandStatus.Enabled, insert.Status);
            Assert.Equal(CommandStatus.Unavailable, refresh.Status);
            Assert.Equal(shellItems + 2, host.ShellToolStrip.Items.Count);
            Assert.Equal("Customers ", list.View.FindForm().Text);
            ((Control)new List<KeyValuePair<string, object>>(provider.SmartParts)[0].Value).FindForm().Close();
            Assert.Equal(WorkItemStatus.Terminated, provider.Status);
            Assert.Equal(WorkItemStatus.Active, list.Status);
            // The list window's parent holds one ControlRemoved handler after the list was shown
            // twice and another window was opened and closed.
            Assert.Equal(1, ControlRemovedHandlers(list.View.FindForm().Parent));

            DataRow row = CustomerDataSet.Store.Tables[0].Rows[1];
            // A row set as CurrentRow on the controller is what the list reports, for either row.
            Find<CustomerListController>(list).CurrentRow = row;
            Assert.Same(row, list.CurrentRow);
            Find<CustomerListController>(list).CurrentRow = CustomerDataSet.Store.Tables[0].Rows[0];
            Assert.Same(CustomerDataSet.Store.Tables[0].Rows[0], list.CurrentRow);
        }
    }
}
