/*
 * Declares a service that returns the currently selected rows as a DataSet.
 */
using System.Data;

namespace Vallevan.Practices.CompositeUI.Services
{
	public interface ISelectedRowsProviderService
	{
		DataSet GetSelectedRows();
	}
}
