namespace Vallevan.Practices.CompositeUI.Services
{
	/// <summary>
	///   This interface is used to tell the BatchUpdateService that a 
	///   control can be update if a BatshUpdateService has been registered.
	/// </summary>
	public interface IBatchUpdateableControl
	{
		/// <summary>
		/// Calls are expected in pairs around a batch of changes.
		/// </summary>
		void BeginUpdate();
		void EndUpdate();
	}
}
