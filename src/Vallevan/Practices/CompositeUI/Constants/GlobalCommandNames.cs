namespace Vallevan.Practices.CompositeUI.Constants
{
	/// <summary>
	/// This global names are standard command names. The importance of theese names is that
	/// they are "predefine" for common commands over dataRows, so we this name the DEFAULT
	/// command definition handler (ADAPTER:  IWorkWithService) knows what application_service methods
	/// to call.
	/// THIS IS NOT MANDATORY. Comands can be created/reference using custom names. If the
	/// ADAPTER service does not "recognize" this name during the attach process, it will create a 
	/// default application_service invocation.
	/// </summary>

	public static class GlobalCommandNames
	{
		/// <summary>
		/// Each value equals its identifier, e.g. SaveAndClose is "SaveAndClose". Insert, Update,
		/// Delete and Select share their names with FormOperation members.
		/// </summary>
		public const string Insert = "Insert";
		public const string Update = "Update";
		public const string Delete = "Delete";
		public const string Refresh = "Refresh";
		public const string Copy = "Copy";
		public const string View = "View";
		public const string FillAll = "FillAll";
		public const string Save = "Save"; 
		public const string Close = "Close";
		public const string SaveAndClose = "SaveAndClose";
		public const string SaveAndNew = "SaveAndNew";
		public const string Print = "Print";
		public const string Display = "Display";
		public const string DeleteInstance = "DeleteInstance";
		public const string AddLine = "AddLine";
		public const string AddLineAndNew = "AddLineAndNew";
		public const string ExportExcel = "ExportExcel";
		public const string ExportXml = "ExportXml";
		public const string ImportXml = "ImportXml";
		public const string Select = "Select";
		public const string Report = "Report";

	}

}
