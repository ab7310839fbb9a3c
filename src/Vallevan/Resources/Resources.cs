/*
 * Exposes each library caption as a static property that reads its string from the shared
 * ResourceManager, using a key equal to the property name. Nothing is cached, so each read looks
 * the string up again for the current UI culture, and a key missing from the resources reads as
 * null.
 */
namespace Vallevan.Resources
{
    /// <summary>
    /// The library's captions, read from Resources.resx through ResourcesManager.Instance.
    /// </summary>
    public static class Resources
    {
        public static string Tasks
        {
            // Every property follows this pattern; only the key differs.
            get { return ResourcesManager.Instance.GetString("Tasks"); }
        }

        /// <summary>
        /// Key names keep the casing of the resource entries, so this property starts lowercase
        /// like most below.
        /// </summary>
        public static string toolImportExport
        {
            get { return ResourcesManager.Instance.GetString("toolImportExport"); }
        }

        public static string toolRelations
        {
            get { return ResourcesManager.Instance.GetString("toolRelations"); }
        }

        public static string captionNew
        {
            get { return ResourcesManager.Instance.GetString("captionNew"); }
        }

        public static string captionView
        {
            get { return ResourcesManager.Instance.GetString("captionView"); }
        }

        public static string toolRefresh
        {
            get { return ResourcesManager.Instance.GetString("toolRefresh"); }
        }

        public static string toolSelect
        {
            get { return ResourcesManager.Instance.GetString("toolSelect"); }
        }

        public static string toolCopy
        {
            get { return ResourcesManager.Instance.GetString("toolCopy"); }
        }

        public static string toolPrint
        {
            get { return ResourcesManager.Instance.GetString("toolPrint"); }
        }

        public static string toolExportExcel
        {
            get { return ResourcesManager.Instance.GetString("toolExportExcel"); }
        }

        public static string toolInsert
        {
            get { return ResourcesManager.Instance.GetString("toolInsert"); }
        }

        public static string toolUpdate
        {
            get { return ResourcesManager.Instance.GetString("toolUpdate"); }
        }

        public static string toolDelete
        {
            get { return ResourcesManager.Instance.GetString("toolDelete"); }
        }

        /// <summary>
        /// This key and captiondelete are all lowercase; lookups are case-sensitive by default, so
        /// a property name must match its resource entry exactly.
        /// </summary>
        public static string captionclose
        {
            get { return ResourcesManager.Instance.GetString("captionclose"); }
        }

        public static string captiondelete
        {
            get { return ResourcesManager.Instance.GetString("captiondelete"); }
        }

        public static string captionSave
        {
            get { return ResourcesManager.Instance.GetString("captionSave"); }
        }

        public static string captionSaveAndClose
        {
            get { return ResourcesManager.Instance.GetString("captionSaveAndClose"); }
        }

        public static string captionSaveAndNew
        {
            get { return ResourcesManager.Instance.GetString("captionSaveAndNew"); }
        }

        public static string captionAddLine
        {
            get { return ResourcesManager.Instance.GetString("captionAddLine"); }
        }

        public static string captionAddLineAndNew
        {
            get { return ResourcesManager.Instance.GetString("captionAddLineAndNew"); }
        }
    }
}
