namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// Where the business component comes from. IFilteredView receives this value.
	/// </summary>
	public enum WorkWithMode
	{
		/// <summary>
		/// The Bussines Component obtained from a WorkWith attribute)
		/// </summary>
		WorkWith,
		/// <summary>
		/// The Bussines Component obtained from a selection list attribute)
		/// </summary>
		SelectionList

	}
}
