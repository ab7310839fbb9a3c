/*
 * Runs the show-and-close cycle of record forms for a list. Each public action creates a new
 * TWorkItem under the controller's work item, has the subclass's Fill load the record named by a
 * primary-key dictionary into that item's DataSet, and shows its root form in a mode. ShowWorkItem
 * terminates the item when the form returns, so results come from references taken beforehand. The
 * current row is kept in State under the same keys WorkWithWorkItemBase uses.
 */
using Vallevan.Practices.CompositeUI.WorkItems;
using Microsoft.Practices.CompositeUI;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI.Controllers
{
	public abstract class WorkWithControllerBase<TWorkItem, TDataSet> : Controller
        where TWorkItem : FormWorkItemBase
        where TDataSet : DataSet, new()
	{
        #region Public Methods

        public WorkWithControllerBase()
        {
        }


        /// <summary>
        /// Implemented by subclasses to load into dataSet the record whose primary-key values are
        /// in row, keyed by column name. Show, Update, Delete and Copy call it before the form is
        /// shown.
        /// </summary>
        public abstract void Fill(DataSet dataSet, IDictionary<string, object> row);

        #endregion

  
		DataRow m_DataRow;
		public DataRow CurrentRow
		{
			get
			{
				return m_DataRow;
			}
			// The row must not be null, since its Table is read. The data set is taken only from
			// the first row assigned and is kept after that, while the table name and key are
			// replaced on every assignment.
			set
			{
                if (this.DataSet == null)
                {
                    this.DataSet = value.Table.DataSet;
                }
				this.DataTableName = value.Table.TableName;
				this.DataRowKey = DataSetUtil.GetKeyDictionary(value);
				m_DataRow = value;
			}
		}

		/// <summary>
		/// Orders the key values to match the table's PrimaryKey columns, as DataRowCollection.Find
		/// expects. For a key on (OrderId, LineNo) the result is { key["OrderId"], key["LineNo"] }.
		/// </summary>
		protected virtual object[] GetObjectArrayKey(IDictionary<string, object> key)
		{
			object[] values = new object[this.DataTable.PrimaryKey.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = key[this.DataTable.PrimaryKey[i].ColumnName];
			}
			return values;
		}

        private DataTable DataTable
		{
			get { return this.DataSet.Tables[this.DataTableName]; }
		}

        private string DataTableName
        {
            get { return State["DataTableName"] as string; }
            set { State["DataTableName"] = value; }
        }

        #region private data row key managment
        // hold data row key into the WorkItem State
        private IDictionary<string, object> DataRowKey
        {
            get { return this.State["DataRowKey"] as IDictionary<string, object>; }
            set { this.State["DataRowKey"] = value; }
        }
        #endregion


        #region private dataset managment

		private DataSet DataSet
        {
            get { return State["WorkWithDataSet"] as DataSet; }
            set { State["WorkWithDataSet"] = value; }
        }

        #endregion
        
        #region Form View

        public void View(DataRow row)
        {
            this.Show(VallevanMode.Select, DataSetUtil.GetKeyDictionary(new TDataSet(), row));
        }

        public void Show(VallevanMode mode, IDictionary<string, object> primaryKey)
		{
			TWorkItem workItem = this.WorkItem.Items.AddNew<TWorkItem>();
            // Insert skips Fill, so the form opens on the empty DataSet that
            // FormWorkItemBase.OnBuiltUp creates.
            if (mode != VallevanMode.Insert)
            {
                this.Fill(workItem.DataSet, primaryKey);
            }
            this.ShowWorkItem(workItem, mode);
        }

        public DataRow Update(IDictionary<string, object> primaryKey)
        {
            DataRow updatedRow = null;
            TWorkItem workItem = this.WorkItem.Items.AddNew<TWorkItem>();
            // Taken before the form is shown because the work item is terminated when the form
            // closes, and the row is read through this reference afterwards.
            DataSet rootSet = workItem.DataSet;
            this.Fill(workItem.DataSet, primaryKey);
            if (this.ShowWorkItem(workItem, VallevanMode.Update) == DialogResult.OK)
            {
                // The first row of the root table is returned. When the form closes with anything
                // other than OK, the result stays null.
                updatedRow = DataSetUtil.GetRootTable(rootSet).Rows[0];
            }
            this.WorkItem.Activate();
            return updatedRow;
        }

		/// <summary>
		/// Shows this form in Update mode
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public DataRow Update(DataRow row)
		{			
            return this.Update(DataSetUtil.GetKeyDictionary(new TDataSet(), row));
		}

        public DialogResult Delete(DataRow row)
        {
            TWorkItem workItem = this.WorkItem.Items.AddNew<TWorkItem>();
            this.Fill(workItem.DataSet, DataSetUtil.GetKeyDictionary(row));
            return this.ShowWorkItem(workItem, VallevanMode.Delete);
        }

        public DialogResult Insert()
        {
            return this.Insert(null);
        }

        public DialogResult Insert(DataRow foreignKeys)
        {
          TWorkItem workItem = this.WorkItem.Items.AddNew<TWorkItem>();
          return this.ShowWorkItem(workItem, VallevanMode.Insert, foreignKeys);
        }

        public DialogResult Copy(DataRow keysRow)
        {
            TWorkItem workItem = this.WorkItem.Items.AddNew<TWorkItem>();
            TDataSet pkDataSet = new TDataSet();
            // The source record is loaded into a separate TDataSet and its rows are copied into
            // the work item's set. The form then opens already filled, in Insert mode with isCopy
            // set to true.
            this.Fill(pkDataSet, DataSetUtil.GetKeyDictionary(pkDataSet,  keysRow));
            DataSetUtil.CopyRows(pkDataSet, workItem.DataSet);
            return this.ShowWorkItem(workItem, VallevanMode.Insert, null, true);
        }

		private DialogResult ShowWorkItem(TWorkItem workItem, VallevanMode vallevanMode)
		{
			return this.ShowWorkItem(workItem, vallevanMode, null, false);
		}

		private DialogResult ShowWorkItem(TWorkItem workItem, VallevanMode vallevanMode, DataRow foreignKeys)
		{
			return this.ShowWorkItem(workItem, vallevanMode, foreignKeys, false);
		}

        private DialogResult ShowWorkItem(TWorkItem workItem, VallevanMode vallevanMode, DataRow foreignKeys, bool isCopy)
        {
            // Taken before the modal form runs and, when not null, activated again afterwards, so
            // the work item that was active before the form gets activation back.
            WorkItem activeEditWorkItem = WinFormUtil.GetActiveWorkItem(this.WorkItem);
            DialogResult result;
            try
            {
                result = workItem.RootForm.Show(vallevanMode, foreignKeys, isCopy);
            }
            finally
            {
                // Terminated right after the modal form returns or throws, so the caller cannot
                // use the work item afterwards.
                workItem.Terminate();
            }

            if (activeEditWorkItem != null) activeEditWorkItem.Activate();
            return result;
        }
		#endregion

    
	}
}
