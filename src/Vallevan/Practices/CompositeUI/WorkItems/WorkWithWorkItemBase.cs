using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Vallevan.Resources;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Resources;
using System.Data;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI.Constants;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Base class for all work with work items in the application. To use this
    /// class you should inherit from it instead of inheriting from <see cref="VallevanWorkItem"/>
    /// </summary>
    public abstract class WorkWithWorkItemBase<TControl> : MdiWorkItemBase where TControl : Control, IFilteredView, ISmartPartInfoProvider, new()
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of the <see cref="WorkWithWorkItemBase"/> class.
        /// </summary>
        protected WorkWithWorkItemBase(string name) : base(name, new TControl())
        {
        }

        #endregion

        #region Public Methods

        /// <param name="fillMethod">Fill method.</param>
        /// <param name="fillByRow">Parent row for binding dependencies.</param>
        public void Show(IWorkspace workspace, string fillMethod, DataRow fillByRow)
        {
            // Initialize runs before m_View is used below.
            this.Initialize();

            ((IFilteredView)this.m_View).FillMethod = fillMethod;
            ((IFilteredView)this.m_View).FillByRow = fillByRow;

            // on a mdi wondow , the title si mandatory
            ISmartPartInfo info = ((ISmartPartInfoProvider)m_View).GetSmartPartInfo(typeof(SmartPartInfo));
            // The fillByRow description is appended to the title, as in the selection list.
            string title = info.Title + " " + DataSetUtil.GetDescription(fillByRow);
            Show(workspace,new SmartPartInfo(title,title));
        }

        public DataRow CurrentRow
        {
            get
            {
                // Found again on each read by the key and table name kept in State, which the
                // list's controller may change; the table's primary key must be set for Find
                // to work. Find takes the key values in primary-key column order.
                DataTable table = this.DataSet.Tables[this.DataTableName];
                object[] keyValues = new object[table.PrimaryKey.Length];
                for (int i = 0; i < keyValues.Length; i++)
                {
                    keyValues[i] = this.DataRowKey[table.PrimaryKey[i].ColumnName];
                }
                return table.Rows.Find(keyValues);
            }
            set
            {
                if (this.DataSet == null)
                {
                    // The first assigned row supplies the dataset, as in WorkWithControllerBase. A
                    // null value throws.
                    this.DataSet = value.Table.DataSet;
                }
                this.DataTableName = value.Table.TableName;
                this.DataRowKey = DataSetUtil.GetKeyDictionary(value);
            }
        }


        #endregion

        #region private data row key managment

        private string DataTableName
        {
            get { return State["DataTableName"] as string; }
            set { State["DataTableName"] = value; }
        }

        // hold data row key into the WorkItem State
        private IDictionary<string, object> DataRowKey
        {
            get { return State["DataRowKey"] as IDictionary<string, object>; }
            set { State["DataRowKey"] = value;  }
        }
       
        #endregion


        #region private dataset managment

        public System.Data.DataSet DataSet
        {
            get { return State["WorkWithDataSet"] as DataSet; }
            set { State["WorkWithDataSet"] = value; }
        }

        #endregion
    }
}
