/*
 * Declares registering batch-updateable controls and bracketing updates with begin and end calls.
 */
namespace Vallevan.Practices.CompositeUI.Services
{
	public interface IBatchUpdateService
	{
		void AddControl(IBatchUpdateableControl control);
		void RemoveControl(IBatchUpdateableControl control);
		void BeginUpdate();
		void EndUpdate();
	}
}
