/*
 * Exercises DataSetUtil, the column-role enumerators, ReflectionUtil and two XML-serialized
 * configuration types against small hand-built tables. Orders supplies the shared shape: an Order
 * table keyed on Id and Code, with both columns marked by the IsKey extended property, and a Line
 * table tied to it by a relation over the same two columns, so Order is the root and Line its
 * child. Each test builds fresh data, and the test that changes the thread culture restores it in
 * a finally block, so later tests run under the culture they started with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Vallevan.Practices.CompositeUI.Tests
{
    public class DataTests
    {
        /// <summary>Order (Id, Code) with Line children keyed by the order's key.</summary>
        private static DataSet Orders()
        {
            DataSet dataSet = new DataSet();
            DataTable order = dataSet.Tables.Add("Order");
            order.Columns.Add("Id", typeof(int)).ExtendedProperties["IsKey"] = true;
            order.Columns.Add("Code", typeof(string)).ExtendedProperties["IsKey"] = true;
            // Customer and Total refuse nulls and Stamp is read-only; the default-value and copy
            // tests depend on these settings.
            order.Columns.Add("Customer", typeof(string)).AllowDBNull = false;
            order.Columns.Add("Total", typeof(decimal)).AllowDBNull = false;
            order.Columns.Add("Stamp", typeof(DateTime)).ReadOnly = true;
            // Setting a primary key makes its columns refuse nulls in ADO.NET, so Id and Code are
            // also non-null in new rows.
            order.PrimaryKey = new DataColumn[] { order.Columns["Id"], order.Columns["Code"] };
            DataTable line = dataSet.Tables.Add("Line");
            line.Columns.Add("Id", typeof(int));
            line.Columns.Add("Code", typeof(string));
            line.Columns.Add("Number", typeof(int));
            line.Columns.Add("Item", typeof(string));
            // A line belongs to an order only when both Id and Code match.
            dataSet.Relations.Add(new DataColumn[] { order.Columns["Id"], order.Columns["Code"] }, new DataColumn[] { line.Columns["Id"], line.Columns["Code"] });
            return dataSet;
        }

        [Fact]
        public void SubTreeViewHoldsTheParentsChildrenSortedByItsKey()
        {
            DataSet dataSet = Orders();
            // The apostrophe in the code must not break the lookup of this order's lines.
            DataRow parent = dataSet.Tables["Order"].Rows.Add(7, "O'B", "Ann", 1m, null);
            dataSet.Tables["Order"].Rows.Add(8, "X", "Bob", 1m, null);
            dataSet.Tables["Line"].Rows.Add(7, "O'B", 2, "b");
            dataSet.Tables["Line"].Rows.Add(8, "X", 1, "x");
            dataSet.Tables["Line"].Rows.Add(7, "O'B", 1, "a");

            DataView view = DataSetUtil.GetSubTreeDataView(parent, dataSet.Tables["Line"]);

            // Only the two lines of 7/O'B are expected, not order 8's line.
            Assert.Equal(2, view.Count);
            // The view sorts on the two key columns, each ascending.
            Assert.Equal("Id ASC,Code ASC", view.Sort);
            DataTable byGuid = new DataTable();
            byGuid.Columns.Add("Key", typeof(char));
            byGuid.PrimaryKey = new DataColumn[] { byGuid.Columns[0] };
            // A key column of type char is refused with ArgumentException.
            Assert.Throws<ArgumentException>(delegate { DataSetUtil.GetSubTreeDataView(byGuid.Rows.Add('a'), byGuid); });
            DataTable rates = new DataTable();
            rates.Columns.Add("Rate", typeof(decimal));
            rates.PrimaryKey = new DataColumn[] { rates.Columns[0] };
            // Row 2 is added first so the lookup of 1.5 has a non-matching row to pass over.
            rates.Rows.Add(2m);
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so 1.5 has to be matched independently
            // of the thread culture; the finally block restores the previous culture whatever
            // happens.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5m, DataSetUtil.GetSubTreeDataView(rates.Rows.Add(1.5m), rates)[0]["Rate"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NewRowsGetTypeDefaultsAndForeignKeyValues()
        {
            DataSet dataSet = Orders();
            DataTable parent = new DataTable();
            parent.Columns.Add("Id", typeof(int));
            // Id matches an Order column by name, Client reaches Customer through AddColumnName,
            // and Code is left DBNull.
            parent.Columns.Add("Client", typeof(string)).ExtendedProperties["AddColumnName"] = "Customer";
            parent.Columns.Add("Code", typeof(string));
            DataRow foreignKeys = parent.Rows.Add(5, "Zoe", DBNull.Value);

            // A new Order row is filled from the non-null values of the source row; the returned
            // list names the target columns that were filled, so the DBNull Code is not in it.
            List<string> copied = DataSetUtil.AddEmptyRowAndCopy(dataSet, foreignKeys);
            DataRow row = dataSet.Tables["Order"].Rows[0];

            Assert.Equal(new string[] { "Id", "Customer" }, copied);
            Assert.Equal(5, row["Id"]);
            Assert.Equal("Zoe", row["Customer"]);
            // Total and Code cannot be null, so they take the empty value of their type: 0 for
            // decimal and an empty string for string.
            Assert.Equal(0m, row["Total"]);
            Assert.Equal("", row["Code"]);
            // The empty value of DateTime is today's date rather than DateTime.MinValue, and that
            // of Guid is Guid.Empty.
            Assert.Equal(DateTime.Today, DataSetUtil.GetEmptyValue(typeof(DateTime)));
            Assert.Equal(Guid.Empty, DataSetUtil.GetEmptyValue(typeof(Guid)));
            // A null source row copies nothing and gives an empty list.
            Assert.Empty(DataSetUtil.CopyForeignKeyValues(row, null));
            // Byte has no empty value, so a non-null byte column also makes AddEmptyRow throw.
            Assert.Throws<ArgumentException>(delegate { DataSetUtil.GetEmptyValue(typeof(byte)); });
            DataTable bytes = new DataTable();
            bytes.Columns.Add("B", typeof(byte)).AllowDBNull = false;
            Assert.Throws<ArgumentException>(delegate { DataSetUtil.AddEmptyRow(bytes); });
        }

        [Fact]
        public void CopyingARecordKeepsTheTargetKeysOnRootAndChildren()
        {
            DataSet source = Orders();
            // AddColumnName is set only on the source, so the last call can be shown to carry it
            // over.
            source.Tables["Order"].Columns["Customer"].ExtendedProperties["AddColumnName"] = "Client";
            source.Tables["Order"].Rows.Add(1, "A", "Ann", 9m, DateTime.Today);
            source.Tables["Line"].Rows.Add(1, "A", 1, "pen");
            // Order 1/A comes first and its record is the one expected in the target; order 3/C
            // and its ink line are not copied.
            source.Tables["Order"].Rows.Add(3, "C", "Cy", 1m, DateTime.Today);
            source.Tables["Line"].Rows.Add(3, "C", 1, "ink");
            DataSet target = Orders();
            // The target already holds order 2/B, whose key the copy keeps.
            target.Tables["Order"].Rows.Add(2, "B", "Old", 0m, null);

            DataSetUtil.CopyRows(source, target);
            DataSetUtil.CopyAddColumnExtendedProperty(source, target);

            DataRow root = target.Tables["Order"].Rows[0];
            Assert.Equal(1, target.Tables["Order"].Rows.Count);
            // The copied row keeps key 2/B, takes Ann and 9 from the source, and keeps DBNull in
            // the read-only Stamp instead of the source's date.
            Assert.Equal(new object[] { 2, "B", "Ann", 9m, DBNull.Value }, root.ItemArray);
            // The child line is re-keyed to 2/B too, so it stays attached to the target order.
            Assert.Equal(new object[] { 2, "B", 1, "pen" }, target.Tables["Line"].Rows[0].ItemArray);
            Assert.Equal(1, target.Tables["Line"].Rows.Count);
            Assert.Equal("Client", target.Tables["Order"].Columns["Customer"].ExtendedProperties["AddColumnName"]);
        }

        [Fact]
        public void KeysAndDescriptionOfARow()
        {
            DataSet dataSet = Orders();
            DataRow order = dataSet.Tables["Order"].Rows.Add(3, "C", "Cy", 1m, null);
            DataRow line = dataSet.Tables["Line"].Rows.Add(3, "C", 1, "ink");

            // Order, the table with no parent relation, is the root.
            Assert.Same(dataSet.Tables["Order"], DataSetUtil.GetRootTable(dataSet));
            Assert.Null(DataSetUtil.GetRootTable(null));
            Assert.Equal(new Dictionary<string, object> { { "Id", 3 }, { "Code", "C" } }, DataSetUtil.GetKeyDictionary(order));
            // Given the dataset, a line yields the key names and values of its order: Id 3 and
            // Code C.
            Assert.Equal(new Dictionary<string, object> { { "Id", 3 }, { "Code", "C" } }, DataSetUtil.GetKeyDictionary(dataSet, line));
            // On its own, a line has no IsKey columns and yields one entry for each of its four
            // columns.
            Assert.Equal(4, DataSetUtil.GetKeyDictionary(line).Count);
            // By default the text is "For " followed by each key value and a space: 3 then C gives
            // "For 3 C ".
            Assert.Equal("For 3 C ", DataSetUtil.GetDescription(order));
            // A column flagged Vallevan.IsDescription replaces the key values in the text.
            dataSet.Tables["Order"].Columns["Customer"].ExtendedProperties["Vallevan.IsDescription"] = true;
            Assert.Equal("For Cy  ", DataSetUtil.GetDescription(order));
            // A dataset-wide DescriptionAttribute naming Total takes precedence over the column
            // flag.
            dataSet.ExtendedProperties["Vallevan.DescriptionAttribute"] = "Total";
            Assert.Equal("For 1  ", DataSetUtil.GetDescription(order));
            Assert.Equal("", DataSetUtil.GetDescription(null));
            // A null row and a row outside the root table both give an empty string.
            Assert.Equal("", DataSetUtil.GetDescription(line));
        }

        [Fact]
        public void ColumnsByRole()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(Guid)).ExtendedProperties["AutoGenerated"] = true;
            table.Columns["Id"].ExtendedProperties["IsKey"] = true;
            table.Columns.Add("Name", typeof(string)).ExtendedProperties["IsKey"] = "false";
            table.Columns.Add("Photo", typeof(byte[]));
            table.Columns.Add("column1", typeof(string), "Name + 'x'");
            table.Columns.Add("Hidden", typeof(int)).ExtendedProperties["Vallevan.IsVisibleOnForm"] = false;
            table.Columns.Add("Fixed", typeof(int)).ExtendedProperties["ReadOnly"] = true;

            Assert.Equal(new string[] { "Id", "Name", "Hidden", "Fixed" }, new List<string>(Strings(new AttributeEnumeratorCollection(table.Columns))));
            Assert.Equal(new string[] { "Name" }, new List<string>(Strings(new AttributeEnabledEnumeratorCollection(table.Columns))));
            AttributeKeyEnumeratorCollection keys = new AttributeKeyEnumeratorCollection(table.Columns);
            // Only Id counts as a key; the string "false" does not mark Name as one.
            Assert.Equal(new string[] { "Id" }, new List<string>(Strings(keys)));
            // The collection enumerates once: a second pass is empty until Reset is called.
            Assert.Empty(Strings(keys));
            keys.Reset();
            Assert.Single(Strings(keys));
        }

        private static List<string> Strings(System.Collections.IEnumerable columns)
        {
            List<string> names = new List<string>();
            // Each item is cast to string, so the collections are expected to yield column names.
            foreach (string name in columns) names.Add(name);
            return names;
        }

        private class Hidden
        {
            /// <summary>
            /// Both members are private, so the test shows that ReflectionUtil reaches non-public
            /// members by name.
            /// </summary>
            private string Secret { get; set; }
            private string Reveal() { return "said " + Secret; }
        }

        [Fact]
        public void NonPublicMembersAreReachedByName()
        {
            Hidden hidden = new Hidden();
            ReflectionUtil.SetProperty(hidden, "Secret", "x");

            Assert.Equal("x", ReflectionUtil.GetProperty(hidden, "Secret"));
            Assert.Equal("said x", ReflectionUtil.InvokeMethod(hidden, "Reveal"));
            // An unknown property name surfaces as NullReferenceException rather than a
            // lookup-specific error.
            Assert.Throws<NullReferenceException>(delegate { ReflectionUtil.GetProperty(hidden, "Missing"); });
        }

        [Fact]
        public void ConfigurationXmlIsRead()
        {
            BusinessComponentProject project = (BusinessComponentProject)new XmlSerializer(typeof(BusinessComponentProject)).Deserialize(new StringReader(
                "<BusinessComponentProject xmlns='http://tempuri.org/UIConfiguration.xsd'><UICommandDefinitions><UICommandDefinition>" +
                "<CommandName>Open</CommandName><Placement>Toolbar</Placement><ShortcutKeys>F2</ShortcutKeys><Text>Open it</Text></UICommandDefinition></UICommandDefinitions>" +
                "<BusinessComponent><Service><Name>Svc</Name></Service><Name>Customer</Name><RootFormName>CustomerForm</RootFormName></BusinessComponent></BusinessComponentProject>"));
            SelectionList list = (SelectionList)new XmlSerializer(typeof(SelectionList)).Deserialize(new StringReader(
                "<SelectionList xmlns='http://tempuri.org/SelectionList.xsd'><Name>Pick</Name><ViewFields><Column><ColumnName>Id</ColumnName><Order>2</Order>" +
                "<ColumnVisibility>Hidden</ColumnVisibility></Column></ViewFields><Source><View>V</View><SourceIsDataTable>true</SourceIsDataTable></Source><Version>1.5</Version></SelectionList>"));

            Assert.Equal("Open", project.UICommandDefinitions[0].CommandName);
            Assert.Equal(UICommandPlacement.Toolbar, project.UICommandDefinitions[0].Placement);
            // ShortcutKeys stays the text F2 rather than becoming a key value.
            Assert.Equal("F2", project.UICommandDefinitions[0].ShortcutKeys);
            Assert.Equal("Open it", project.UICommandDefinitions[0].Text);
            // The BusinessComponent element is read into Components.
            Assert.Equal("Svc", project.Components[0].Service.Name);
            Assert.Equal("CustomerForm", project.Components[0].RootFormName);
            Assert.Equal("Pick", list.Name);
            // Order, SourceIsDataTable and Version are read from their text as a number, a bool
            // and a number.
            Assert.Equal(2, list.ViewFields[0].Order);
            Assert.Equal(ColumnVisibility.Hidden, list.ViewFields[0].ColumnVisibility);
            Assert.True(list.Source.SourceIsDataTable);
            Assert.Equal(1.5, list.Version);
        }
    }
}
