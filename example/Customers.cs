/*
 * Keeps customers in one shared in-memory DataSet and connects a list and an edit form to it. The
 * list grid binds straight to the store's table. For the Update command, the list controller
 * passes the selected row to Update, and its Fill copies the store row with that Id into the
 * form's own fresh CustomerDataSet. The form's text box binds to that copy. On save, the form
 * controller ends the edit, numbers a new row from the store's highest Id and merges the copy back
 * into the store, where the grid shows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.Practices.CompositeUI.WorkItems;

namespace Example
{
    /// <summary>Customers with an Id key and a Name; "ObjectName" names the component.</summary>
    public class CustomerDataSet : DataSet
    {
        public CustomerDataSet()
        {
            DataTable table = Tables.Add("Customer");
            DataColumn id = table.Columns.Add("Id", typeof(int));
            id.AllowDBNull = false;
            id.ExtendedProperties["IsKey"] = true;
            table.Columns.Add("Name", typeof(string)).AllowDBNull = false;
            // The primary key lets Rows.Find look up a row by Id and lets Merge replace a matching
            // row instead of appending a second one.
            table.PrimaryKey = new DataColumn[] { id };
            ExtendedProperties["ObjectName"] = "Customer";
        }

        /// <summary>The in-memory store that the list shows and the form saves to.</summary>
        public static readonly CustomerDataSet Store = CreateStore();

        private static CustomerDataSet CreateStore()
        {
            CustomerDataSet store = new CustomerDataSet();
            store.Tables[0].Rows.Add(1, "Ada");
            store.Tables[0].Rows.Add(2, "Grace");
            // Accepting the seed rows leaves them Unchanged, so only rows changed or merged later
            // carry an Added or Modified state.
            store.AcceptChanges();
            return store;
        }
    }

    /// <summary>The list of customers, shown in an MDI child.</summary>
    public class CustomerListView : UserControl, IFilteredView, ISmartPartInfoProvider
    {
        public readonly DataGridView Grid = new DataGridView();

        public CustomerListView()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The grid shows the store's table itself, so rows merged into Store after a save
            // appear in the list without reloading.
            Grid.DataSource = CustomerDataSet.Store.Tables[0];
            Controls.Add(Grid);
        }

        public WorkWithMode WorkWithMode { set { } }
        public string FillMethod { set { } }
        public DataRow FillByRow { set { } }

        public DataRow SelectedRow
        {
            // Null when the grid has no current row; a row bound from a DataTable comes as a
            // DataRowView, whose Row is the store row.
            get { return Grid.CurrentRow == null ? null : ((DataRowView)Grid.CurrentRow.DataBoundItem).Row; }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return new SmartPartInfo("Customers", "");
        }
    }

    public class CustomerList : WorkWithWorkItemBase<CustomerListView>
    {
        public CustomerList() : base("CustomerList")
        {
            UICommandDefinitionContainer.Add(StandardCommandDefinitions.GetBusinessComponentWorkWithComands(Site, false));
        }

        public CustomerListView View
        {
            get { return (CustomerListView)m_View; }
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            Items.AddNew<CustomerListController>();
        }
    }

    public class CustomerListController : WorkWithControllerBase<CustomerFormWorkItem, CustomerDataSet>
    {
        public override void Fill(DataSet dataSet, IDictionary<string, object> row)
        {
            // Copies the store row whose Id matches the given row's Id into the form's data set;
            // for Id 2 that is the Grace row, imported with its values and row state.
            dataSet.Tables[0].ImportRow(CustomerDataSet.Store.Tables[0].Rows.Find(row["Id"]));
        }

        [LocalCommandHandler(GlobalCommandNames.Insert)]
        public void OnInsert(object sender, EventArgs e)
        {
            Insert();
        }

        [LocalCommandHandler(GlobalCommandNames.Update)]
        public void OnUpdate(object sender, EventArgs e)
        {
            // Reads the grid selection through the owning CustomerList; with no current row the
            // command does nothing.
            DataRow row = ((CustomerList)WorkItem).View.SelectedRow;
            if (row != null) Update(row);
        }
    }

    /// <summary>The customer form: its data set, its root form and its controller.</summary>
    public class CustomerFormWorkItem : FormWorkItemBase
    {
        private FormDefinition m_RootForm;

        public override DataSet CreateDataSet()
        {
            // Each form gets its own empty copy of the schema, so edits stay out of Store until
            // the save merges them.
            return new CustomerDataSet();
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            Items.AddNew<CustomerFormController>();
        }

        public override FormDefinition RootForm
        {
            get
            {
                // Built once on first read and reused; the control is given this work item's
                // DataSet to bind to.
                if (m_RootForm == null)
                {
                    m_RootForm = new FormDefinition(this, new CustomerFormControl(DataSet), "Customer", "Customer", "Customers");
                    m_RootForm.UICommandDefinitionContainer.Add(StandardCommandDefinitions.GetFormCommands(m_RootForm.Site));
                }
                return m_RootForm;
            }
        }
    }

    public class CustomerFormControl : UserControl, IBusinessComponentUserControl
    {
        private readonly DataSet dataSet;
        public readonly TextBox NameBox = new TextBox();

        public CustomerFormControl(DataSet dataSet)
        {
            this.dataSet = dataSet;
            NameBox.Name = "Name";
            NameBox.Dock = DockStyle.Top;
            Controls.Add(NameBox);
        }

        public void Initialize(VallevanMode mode, DataRow foreignKeys, bool isCopy)
        {
            // Only a new, non-copied form gets an empty row from DataSetUtil, with foreignKeys
            // passed on; an update or copy works on the rows already in the data set.
            if (mode == VallevanMode.Insert && !isCopy)
            {
                DataSetUtil.AddEmptyRowAndCopy(dataSet, foreignKeys);
            }
            // OnPropertyChanged writes each keystroke into the Name of the table's current row
            // instead of waiting for the box to lose focus.
            NameBox.DataBindings.Add("Text", DataSetUtil.GetRootTable(dataSet), "Name", false, DataSourceUpdateMode.OnPropertyChanged);
        }
    }

    public class CustomerFormController : FormControllerBase
    {
        public override void DoUpdate()
        {
            DataRow row = DataSetUtil.GetRootTable(FormWorkItemBase.DataSet).Rows[0];
            // Ends the edit the binding may still hold open, so the typed Name is in the row
            // before its state is read and merged.
            row.EndEdit();
            if (row.RowState == DataRowState.Added)
            {
                // A new row gets one more than the store's highest Id: with Ada at 1 and Grace at
                // 2 it becomes 3, and Merge then adds it under that key.
                row["Id"] = Convert.ToInt32(CustomerDataSet.Store.Tables[0].Compute("Max(Id)", null)) + 1;
            }
            CustomerDataSet.Store.Merge(FormWorkItemBase.DataSet);
        }

        [LocalCommandHandler(GlobalCommandNames.SaveAndClose)]
        public void OnSaveAndClose(object sender, EventArgs e)
        {
            // DialogResult is set to OK only when Update returns true; setting it closes a form
            // shown with ShowDialog.
            if (Update(RootForm.Control))
            {
                RootForm.Control.FindForm().DialogResult = DialogResult.OK;
            }
        }
    }
}
