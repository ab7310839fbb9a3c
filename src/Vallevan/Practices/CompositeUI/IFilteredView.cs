/*
 * Declares a view that takes its mode, fill method name and filter row, and exposes the selected
 * row.
 */
using System.Data;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI
{
	public interface IFilteredView
	{
		WorkWithMode WorkWithMode { set; }
		string FillMethod { set; }
		DataRow FillByRow { set; }
		DataRow SelectedRow { get; }
	}
}
