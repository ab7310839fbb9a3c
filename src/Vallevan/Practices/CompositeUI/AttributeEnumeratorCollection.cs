using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// Implements an enumerator capable of iterating through a List that contains columns that are neither images nor calculated
	/// </summary>
	[Serializable()]
	public class AttributeEnumeratorCollection: IEnumerator, IEnumerable
	{
		#region Fields
		DataColumnCollection list;
		int currentIdx;
		#endregion

		#region Constructor
		public AttributeEnumeratorCollection(DataColumnCollection list)
		{
			this.list = list;
			currentIdx = -1;
		}
		#endregion

		#region IEnumerable Members

        /// <summary>
        /// As with the other column lists, call Reset before enumerating a second time.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this;
        }

		#endregion

		#region IEnumerator Members

		object IEnumerator.Current
		{
			get
			{
				return list[currentIdx].ColumnName;
			}
		}

        public string Current
        {
            get
            {
                return list[currentIdx].ColumnName;
            }
        }

		public bool MoveNext()
		{
			while (++currentIdx < list.Count && !IsAttribute(list[currentIdx])) ;

			return (currentIdx < list.Count);
		}

		public void Reset()
		{
			currentIdx = -1;
		}
		#endregion

		#region Attribute columns
		private static bool IsAttribute(DataColumn column)
		{
			// Ocultar cuando:
			// -- Es un campo del tipo image.
			// -- Es un campo calculado en SQL Server "Column#" expression

			if (column.DataType.Equals(typeof(byte[])))
				return false;

			// The name check is case-sensitive, so "Column1" with an expression is kept. All three
			// conditions must hold for a column to be skipped.
			if (column.ColumnName.StartsWith("column") && column.DataType.Equals(typeof(string)) && (column.Expression != null && column.Expression.Length > 0))
				return false;

			return true;
		}
		#endregion

	}
}
