/*
 * Enumerates the names of the columns in a DataColumnCollection whose "IsKey" extended property is
 * present and converts to true. The object is its own enumerator, because GetEnumerator returns
 * this. The position is therefore shared, and Reset must be called before iterating again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// Implements an enumerator capable of iterating through a List that contains the key columns
	/// </summary>
	[Serializable()]
	public class AttributeKeyEnumeratorCollection: IEnumerator, IEnumerable
	{
		#region Fields
		DataColumnCollection list;
		/// <summary>
		/// Holds -1 before the first MoveNext; Current is valid only after MoveNext has returned
		/// true.
		/// </summary>
		int currentIdx;
		#endregion

		#region Constructor
		public AttributeKeyEnumeratorCollection(DataColumnCollection list)
		{
			this.list = list;
			currentIdx = -1;
		}
		#endregion

		#region IEnumerable Members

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

		/// <summary>
		/// Skips non-key columns. For example, with keys at 0 and 2 of three columns, the calls
		/// stop at 0, then at 2, then return false.
		/// </summary>
		public bool MoveNext()
		{
			while (++currentIdx < list.Count && !IsKey(list[currentIdx])) ;

			return (currentIdx < list.Count);
		}

		public void Reset()
		{
			currentIdx = -1;
		}
		#endregion

        #region Key columns
        /// <summary>
        /// A missing property means the column is not a key. A present value goes through
        /// Convert.ToBoolean.
        /// </summary>
        private static bool IsKey(DataColumn column)
        {
            if ((column.ExtendedProperties["IsKey"] != null) &&
                (Convert.ToBoolean(column.ExtendedProperties["IsKey"])))
                return true;

            return false;
        }
        #endregion
    }
}
