using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace Vallevan.Practices.CompositeUI
{

    /// <summary>
    /// Static helpers for ADO.NET data sets. Several methods depend on GetRootTable, which returns
    /// the first table with no parent relation, so table order in the data set matters.
    /// </summary>
    public static class DataSetUtil
    {
        #region DataView
        /// <summary>
        /// Returns the current rows of currentTable whose columns match the primary key values of
        /// parentRow, sorted by those columns. currentTable must have columns with the same names
        /// as the parent's key.
        /// </summary>
        public static DataView GetSubTreeDataView(DataRow parentRow,DataTable currentTable)
        {
            return new DataView(
                        currentTable,
                        GetSubTreeFilter(parentRow),
                        GetSubTreeSort(parentRow),
                        DataViewRowState.CurrentRows);
        }

        /// <summary>
        /// Create a filter with the columns in the order the appear in the parats table
        /// </summary>
        /// <param name="row">The row to create the filter</param>
        /// <returns></returns>
        private static string GetSubTreeFilter(DataRow row)
        {
            StringBuilder filter = new StringBuilder();

            foreach (DataColumn column in row.Table.PrimaryKey)
            {
                // Builds one comparison per key column, e.g. keys Id=5 and Code='A' give "Id=5 And
                // Code='A'".
                filter.Append(column.ColumnName).Append('=').Append(GetStringValue(row, column)).Append(" And ");
            }
            // remove last " And "
            return filter.Remove(filter.Length - 5,5).ToString();
        }

        private static string GetSubTreeSort(DataRow row)
        {
            StringBuilder sort = new StringBuilder();

            foreach (DataColumn column in row.Table.PrimaryKey)
            {
                sort.Append(column.ColumnName).Append(" ASC,");
            }
            //remove last ','
            return sort.Remove(sort.Length-1,1).ToString();
        }

        /// <summary>
        /// Formats a cell value as a literal for a DataView filter expression. Types with no case
        /// here throw ArgumentException.
        /// </summary>
        private static string GetStringValue(DataRow row, DataColumn column)
        {
            if (column.DataType == typeof(System.String) || column.DataType == typeof(System.Guid))
            {
                // Single quotes are doubled so a value such as O'Brien stays one literal inside
                // the expression.
                return "'" + row[column].ToString().Replace("'", "''") + "'";
            }
            else if (column.DataType == typeof(System.DateTime))
            {
                // The "u" format gives "2024-01-31 10:00:00Z". The Z is stripped and the value is
                // wrapped in # as the filter syntax for dates.
                return "#" + ((DateTime)row[column]).ToString("u").Replace("Z", "") + "#";
            }
            else if (IsNumeric(column.DataType) || column.DataType == typeof(System.Boolean))
            {
                // The filter syntax reads numbers with a point, whatever the current culture.
                return Convert.ToString(row[column], System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                throw new ArgumentException("Invalid type for filter " + column.DataType.FullName);
            }


        }
        #endregion

        /// <summary>
        /// Returns the first table in Tables order with no parent relation, or null when dataSet is
        /// null or every table has a parent.
        /// </summary>
        public static DataTable GetRootTable(DataSet dataSet)
        {
            if (dataSet != null)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    if (table.ParentRelations.Count == 0)
                    {
                        return table;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only non-nullable, non-auto-increment columns with no default set get a type-based
        /// default. Columns that already have a default keep it. The table is changed in place.
        /// </summary>
        public static void ChangeTablesDefaults(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                // A column without an explicit default reports DBNull, which is why DBNull is the
                // test for "no default set".
                if (column.DefaultValue.Equals(Convert.DBNull) && !column.AutoIncrement && !column.AllowDBNull)
                {
                    column.DefaultValue = GetEmptyValue(column.DataType);
                }
            }
        }

        /// <summary>
        /// Inidica si un tipo dado es numerico
        /// </summary>
        /// <param name="dataType">Tipo del dato</param>
        /// <returns></returns>
        private static bool IsNumeric(Type dataType)
        {
            return
                dataType.Equals(typeof(System.Int16))
                || dataType.Equals(typeof(System.Int32))
                || dataType.Equals(typeof(System.Int64))
                || dataType.Equals(typeof(System.Double))
                || dataType.Equals(typeof(System.Decimal))
                || dataType.Equals(typeof(System.Single));
        }

        /// <summary>
        /// Retorna el valor por defecto para un tipo de datos
        /// </summary>
        /// <param name="dataType">Tipo del dato</param>
        /// <returns></returns>
        public static object GetEmptyValue(Type dataType)
        {
            // The same boxed Int32 0 is returned for every numeric type.
            if (IsNumeric(dataType))
            {
                return 0;
            }
            else if (dataType.Equals(typeof(System.String)))
            {
                return "";
            }
            else if (dataType.Equals(typeof(System.DateTime)))
            {
                // Today is read at each call, so defaults set on different days differ.
                return System.DateTime.Today;
            }
            else if (dataType.Equals(typeof(System.Boolean)))
            {
                return false;
            }
            else if (dataType.Equals(typeof(System.Byte[])))
            {
                return new byte[0];
            }
            // This chain starts a new if. It does not change the result, since every branch above
            // returns.
            if (dataType.Equals(typeof(System.Guid)))
            {
                return System.Guid.Empty;
            }
            else
            {
                // Types outside the listed set, such as Byte or Char, make ChangeTablesDefaults
                // throw.
                throw new ArgumentException("Unrecognized Type  " + dataType);
            }
        }

        /// <summary>
        /// Adds a new row with default values to the table
        /// </summary>
        /// <param name="rootToTable"></param>
        /// <returns></returns>
        public static DataRow AddEmptyRow(DataTable rootToTable)
        {
            
            // Defaults must be set before NewRow, because NewRow fills the row from the column
            // defaults at that moment.
            ChangeTablesDefaults(rootToTable);
            DataRow row = rootToTable.NewRow();
            rootToTable.Rows.Add(row);
            return row;

        }

        public static DataRow AddEmptyRow(DataSet dataSet)
        {
            // Throws NullReferenceException inside ChangeTablesDefaults when the data set has no
            // root table.
            DataTable rootTable = DataSetUtil.GetRootTable(dataSet);
            ChangeTablesDefaults(rootTable);
            DataRow row = rootTable.NewRow();
            rootTable.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Adds a row to the root table and fills it from foreignKeys. Returns the names of the
        /// columns that were filled.
        /// </summary>
        public static List<string> AddEmptyRowAndCopy(DataSet dataSet,DataRow foreignKeys)
        {
            return CopyForeignKeyValues(
                DataSetUtil.AddEmptyRow(dataSet),foreignKeys);
        }

        

        /// <summary>
        /// Copy the basekey into the key o the business entity. If a column has a key 
        /// generates that for the key value of the new entity o it not dosent take it
        /// </summary>
        /// <param name="row">The row where the key values will be copied</param>
        ///<param name="foreignKeys">The foreign k.</param>
        public static List<String> CopyForeignKeyValues(DataRow row,DataRow foreignKeys)
        {
            List<string> returnList = new List<string>();
            if (foreignKeys != null)
            {
                // The extended property "AddColumnName" acts as an alias in both directions. A
                // column matches on its own name, on its alias, or on the foreign column's alias.
                foreach (String columnName in new AttributeEnumeratorCollection(row.Table.Columns))
                {
                    object addColumnName = row.Table.Columns[columnName].ExtendedProperties["AddColumnName"];
                    string addColumn = addColumnName == null ? columnName : addColumnName.ToString();
                    foreach (DataColumn foreignColumn in foreignKeys.Table.Columns)
                    {
                        object forAddColumnName = foreignColumn.ExtendedProperties["AddColumnName"];
                        string forAddColumn = forAddColumnName == null ? foreignColumn.ColumnName : forAddColumnName.ToString();
                        if (foreignColumn.ColumnName == columnName || foreignColumn.ColumnName == addColumn || forAddColumn == columnName)
                        {
                            // A DBNull source leaves the target value alone and keeps searching
                            // the other foreign columns. A non-null match copies the value and
                            // stops the search for that column.
                            if (foreignKeys[foreignColumn] != System.DBNull.Value)
                            {
                                row[columnName] = foreignKeys[foreignColumn];
                                returnList.Add(columnName);
                                break;
                            }
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Copiar desde dsCopy a dsTo y concatena las claves
        /// </summary>
        /// <param name="dsCopy">DataSet desde donde se copian los datos</param>
        /// <param name="dsTo">DataSet donde se copian los datos</param>
        public static void CopyRows(DataSet dsCopy, DataSet dsTo)
        {
            // Only the first root row of dsCopy is copied. dsCopy's root table must have at least
            // one row.
            DataTable rootTable = GetRootTable(dsCopy);
            DataRow rootRow = rootTable.Rows[0];
            DataTable rootToTable = GetRootTable(dsTo);
            bool existsRow = rootToTable.Rows.Count > 0;
            // The first existing root row in dsTo is reused, so repeated calls overwrite that row
            // rather than add a new one.
            DataRow rootToRow = existsRow ? rootToTable.Rows[0] : AddEmptyRow(rootToTable);
            
            ArrayList rootKeys = new ArrayList();
            // agrego la primary del root table
            foreach (DataColumn column in rootTable.Columns)
            {
                // Columns marked with the "IsKey" extended property keep the target's own values.
                // Their names are collected so child rows take the target keys.
                if (column.ExtendedProperties["IsKey"] != null && Convert.ToBoolean(column.ExtendedProperties["IsKey"]))
                {
                    rootKeys.Add(column.ColumnName);
                    continue;
                }
                // Read-only columns are skipped because assigning them would throw.
                if (column.ReadOnly)
                {
                    continue;
                }
                rootToRow[column.ColumnName] = rootRow[column.ColumnName];
            }
            CopySubLevelsRows(rootTable, new DataRow[] { rootRow }, rootKeys, dsTo, rootToRow);
        }

        /// <summary>
        /// Walks child relations depth first. Every child row of parentRows is appended to the
        /// matching table in dsTo by table name, and existing child rows there are kept.
        /// </summary>
        private static void CopySubLevelsRows(DataTable rootTable, IEnumerable<DataRow> parentRows, ArrayList rootKeys, DataSet dsTo, DataRow rootToRow)
        {
            foreach (DataRelation relation in rootTable.ChildRelations)
            {
                DataTable childTable = relation.ChildTable;
                List<DataRow> childRows = new List<DataRow>();
                foreach (DataRow parentRow in parentRows)
                {
                    childRows.AddRange(parentRow.GetChildRows(relation));
                }
                foreach (DataRow childRow in childRows)
                {
                    DataRow rootToChildRow = dsTo.Tables[childTable.TableName].NewRow();
                    foreach (DataColumn column in childTable.Columns)
                    {
                        if (!rootKeys.Contains(column.ColumnName) && !column.ReadOnly)
                        {
                            rootToChildRow[column.ColumnName] = childRow[column.ColumnName];
                        }
                    }
                    // Root key values overwrite the copied ones, so copied children hang under the
                    // target root. Every child table must have each root key column.
                    foreach (string key in rootKeys)
                    {
                        rootToChildRow[key] = rootToRow[key];
                    }
                    dsTo.Tables[childTable.TableName].Rows.Add(rootToChildRow);
                }
                // A table reached through more than one relation is visited once per relation, and
                // its rows are copied each time.
                CopySubLevelsRows(childTable, childRows, rootKeys, dsTo, rootToRow);
            }
        }

        public static void CopyAddColumnExtendedProperty(DataSet dsCopy, DataSet dsTo)
        {
            foreach (DataTable table in dsCopy.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.ExtendedProperties["AddColumnName"] != null)
                    {
                        // Throws if dsTo lacks a table or column with the same name.
                        dsTo.Tables[table.TableName].Columns[column.ColumnName].ExtendedProperties["AddColumnName"]= column.ExtendedProperties["AddColumnName"];
                    }
                }
            }
        }

        #region GetDictionaryKeyValues
        /// <summary>
        /// Return the keys os the table of DataSet
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public static IDictionary<string, object> GetKeyDictionary(DataSet dataSet, DataRow row)
        {
            // Throws NullReferenceException when the data set has no root table.
            return GetKeyDictionary(DataSetUtil.GetRootTable(dataSet).PrimaryKey, row);
        }

        /// <summary>
        /// Return the keys os the table of the row
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static IDictionary<string, object> GetKeyDictionary(DataRow row)
        {
            return GetKeyDictionary(row.Table.PrimaryKey, row);
        }

        /// <summary>
        /// Return the keys dictionary
        /// </summary>
        /// <param name="primaryKey">Primary Keys columns</param>
        /// <param name="row">DataRow to get keys values</param>
        /// <returns></returns>
        public static IDictionary<string, object> GetKeyDictionary(DataColumn[] primaryKey, DataRow row)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            IEnumerable columns;
            // A table without a primary key falls back to every column, so the dictionary then
            // holds the whole row.
            if (primaryKey.Length > 0)
            {
                columns = primaryKey;
            }
            else
            {
                columns = row.Table.Columns;
            }

            foreach (DataColumn column in columns)
            {
                dictionary.Add(column.ColumnName, row[column.ColumnName]);
            }
            return dictionary;
        }
        #endregion

        #region Description

        /// <summary>
        /// Gets the description for the current data row
        /// </summary>
        /// <param name="foreignKeys">The foreign keys</param>
        /// <returns></returns>
        public static string GetDescription(DataRow foreignKeys)
        {
            // Tries three sources in order. The first is the column named by the data set's
            // "Vallevan.DescriptionAttribute" property. The second is the first column flagged
            // "Vallevan.IsDescription". The third is all "IsKey" columns.
            StringBuilder description = new StringBuilder();
            System.Resources.ResourceManager resourceManager = Vallevan.Resources.ResourcesManager.Instance;
            if (foreignKeys != null)
            {
                if (foreignKeys.Table.DataSet != null && foreignKeys.Table.DataSet.ExtendedProperties["Vallevan.DescriptionAttribute"] != null)
                {
                    foreach (DataColumn column in foreignKeys.Table.Columns)
                    {
                            if (foreignKeys.Table.DataSet.ExtendedProperties["Vallevan.DescriptionAttribute"].ToString() == column.ColumnName)
                            {
                                description.Append(resourceManager.GetString("For") + " " + foreignKeys[column.ColumnName].ToString() + "  ");
                                break;
                            }
                    }
                }
                if (description.Length == 0)
                {
                    foreach (DataColumn column in foreignKeys.Table.Columns)
                    {
                        if (column.ExtendedProperties["Vallevan.IsDescription"] != null && Convert.ToBoolean(column.ExtendedProperties["Vallevan.IsDescription"].ToString()))
                        {
                            description.Append(resourceManager.GetString("For") + " " + foreignKeys[column.ColumnName].ToString() + "  ");
                            break;
                        }
                    }
                }
                // This third step only runs when a primary key exists, yet it lists columns by the
                // "IsKey" property, not by the primary key.
                if (description.Length == 0 && foreignKeys.Table.PrimaryKey.Length > 0)
                {
                        description.Append(resourceManager.GetString("For") + " ");
                        foreach (DataColumn column in foreignKeys.Table.Columns)
                        {
                            if (column.ExtendedProperties["IsKey"] != null && Convert.ToBoolean(column.ExtendedProperties["IsKey"].ToString()))
                            {
                                description.Append(foreignKeys[column.ColumnName].ToString() + " ");
                            }
                        }
                }
            }
            // Returns an empty string for a null row or when no source matches.
            return description.ToString();
        }
        #endregion
    }
}
