/*
 * Holds a shared table of standard command definitions, filled once in the static constructor, and
 * hands out per-site copies of named entries. GetCommandDefinitions returns a lazy sequence whose
 * enumerator looks up each name, copies the entry and fills {0} in its Site with the caller's
 * site. The other Get helpers each pick the name list for one kind of form or list, in the order
 * the commands are yielded. GetSubLevelCommands also renames its copies and keeps them in a list.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Vallevan.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI.Constants
{
    public static class StandardCommandDefinitions
    {
        /// <summary>
        /// Keyed by command name with the default case-sensitive comparer. Entries are read only
        /// through Copy, in the enumerator.
        /// </summary>
        static Dictionary<string, UICommandDefinition> m_StandardCommandDefinitions;
        private static ResourceManager m_ResourceManager;

        /// <summary>
        /// Nothing is looked up here. An unknown name throws KeyNotFoundException, and a null array
        /// throws NullReferenceException, only when the result is enumerated. Each enumeration
        /// yields new copies, so changes made to yielded items are lost if the sequence is
        /// enumerated again.
        /// </summary>
        public static IEnumerable<UICommandDefinition> GetCommandDefinitions(string site, string[] names)
        {
            return new LocalEnumerator(site, names);
        }

        private class LocalEnumerator : IEnumerable<UICommandDefinition>
        {
            private string[] m_Names;
            private string m_Site;

            public LocalEnumerator(string site, string[] names)
            {
                this.m_Names = names;
                this.m_Site = site;
            }


            #region IEnumerable Members

            public IEnumerator<UICommandDefinition> GetEnumerator()
            {
                foreach (string name in this.m_Names)
                {
                    // Site, and later Name, are changed on the object Copy returns rather than on
                    // the table entry, which every caller shares.
                    UICommandDefinition cmd = StandardCommandDefinitions.m_StandardCommandDefinitions[name].Copy();
                    // The stored Site is a format string: for site "Customer", "{0}.Tasks" becomes
                    // "Customer.Tasks" and "{0}" becomes "Customer". Braces inside the site value
                    // are inserted as they are, because only the stored Site is parsed as a
                    // format.
                    cmd.Site = String.Format(cmd.Site, m_Site);
                    yield return cmd;
                }
            }

            #endregion IEnumerable Members

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion IEnumerable Members
        }

        /// <summary>
        /// Runs once before the class is first used. Each Add throws on a duplicate name, which
        /// would surface as a TypeInitializationException on first use, so new entries need unique
        /// keys.
        /// </summary>
        static StandardCommandDefinitions()
        {
            m_ResourceManager = Vallevan.Resources.ResourcesManager.Instance;
            m_StandardCommandDefinitions = new Dictionary<string, UICommandDefinition>();
            m_StandardCommandDefinitions.Add("Tasks", new UICommandDefinition("Tasks", Vallevan.Resources.Resources.Tasks, "{0}", true));
            m_StandardCommandDefinitions.Add("Export", new UICommandDefinition("Export", Vallevan.Resources.Resources.toolImportExport, "{0}", true));
            m_StandardCommandDefinitions.Add("Relationships", new UICommandDefinition("Relationships", Vallevan.Resources.Resources.toolRelations, "{0}", true));
            m_StandardCommandDefinitions.Add("New", new UICommandDefinition("New", Vallevan.Resources.Resources.captionNew, "{0}", 2, false, true, VallevanMode.Update));
            m_StandardCommandDefinitions.Add("View", new UICommandDefinition("View", Vallevan.Resources.Resources.captionView, "{0}", 4, false, true, VallevanMode.Update));

            // Sites of "{0}.Tasks" and "{0}.Export" end with the names of the Tasks and Export
            // entries. The lists below that include Insert or ExportExcel also include Tasks and
            // Export.
            m_StandardCommandDefinitions.Add("Insert", new UICommandDefinition("Insert", Vallevan.Resources.Resources.toolInsert, "{0}.Tasks", 2, null));
            m_StandardCommandDefinitions.Add("Update", new UICommandDefinition("Update", Vallevan.Resources.Resources.toolUpdate, "{0}.Tasks", 4, null));
            m_StandardCommandDefinitions.Add("Delete", new UICommandDefinition("Delete", Vallevan.Resources.Resources.toolDelete, "{0}.Tasks", 1, null));
            m_StandardCommandDefinitions.Add("Display", new UICommandDefinition("Display", Vallevan.Resources.Resources.captionView, "{0}.Tasks", 12, null));
            m_StandardCommandDefinitions.Add("Refresh", new UICommandDefinition("Refresh", Vallevan.Resources.Resources.toolRefresh, "{0}.Tasks", 3, System.Windows.Forms.Keys.F5));
            m_StandardCommandDefinitions.Add("Select", new UICommandDefinition("Select", Vallevan.Resources.Resources.toolSelect, "{0}.Tasks", 4, System.Windows.Forms.Keys.Enter));
            m_StandardCommandDefinitions.Add("Copy", new UICommandDefinition("Copy", Vallevan.Resources.Resources.toolCopy, "{0}.Tasks", 12, null));
            m_StandardCommandDefinitions.Add("Print", new UICommandDefinition("Print", Vallevan.Resources.Resources.toolPrint, "{0}.Tasks", 5, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
            m_StandardCommandDefinitions.Add("ExportExcel", new UICommandDefinition("ExportExcel", Vallevan.Resources.Resources.toolExportExcel, "{0}.Export", 8, null));

            m_StandardCommandDefinitions.Add("Close", new UICommandDefinition("Close", Vallevan.Resources.Resources.captionclose, "{0}", 7, System.Windows.Forms.Keys.Enter, VallevanMode.Select));
            m_StandardCommandDefinitions.Add("DeleteInstance", new UICommandDefinition("DeleteInstance", Vallevan.Resources.Resources.captiondelete, "{0}", 1, null, VallevanMode.Delete));
            m_StandardCommandDefinitions.Add("Save", new UICommandDefinition("Save", Vallevan.Resources.Resources.captionSave, "{0}", 0, null, VallevanMode.Insert | VallevanMode.Update));
            m_StandardCommandDefinitions.Add("SaveAndClose", new UICommandDefinition("SaveAndClose", Vallevan.Resources.Resources.captionSaveAndClose, "{0}", 6, null, VallevanMode.Insert | VallevanMode.Update));
            m_StandardCommandDefinitions.Add("SaveAndNew", new UICommandDefinition("SaveAndNew", Vallevan.Resources.Resources.captionSaveAndNew, "{0}", 5, null, VallevanMode.Insert));
            m_StandardCommandDefinitions.Add("AddLine", new UICommandDefinition("AddLine", Vallevan.Resources.Resources.captionAddLine, "{0}", 6, null, VallevanMode.Insert));
            m_StandardCommandDefinitions.Add("AddLineAndNew", new UICommandDefinition("AddLineAndNew", Vallevan.Resources.Resources.captionAddLineAndNew, "{0}", 5, null, VallevanMode.Insert));
        }

        /// <summary>
        /// Returns SaveAndClose before Save, because the yield order follows the array.
        /// </summary>
        public static IEnumerable<UICommandDefinition> GetBasicFormCommands(string site)
        {
            return GetCommandDefinitions(site, new string[] { "SaveAndClose", "Save" });
        }

        public static IEnumerable<UICommandDefinition> GetFormCommands(string site)
        {
            // GetSimpleFormCommands below differs from this list only by leaving out Save.
            return GetCommandDefinitions(site, new string[] { "Close", "DeleteInstance", "Save", "SaveAndClose", "SaveAndNew", "New", "View" });
        }

        public static IEnumerable<UICommandDefinition> GetSimpleFormCommands(string site)
        {
            return GetCommandDefinitions(site, new string[] { "Close", "DeleteInstance", "SaveAndClose", "SaveAndNew", "New", "View" });
        }

        /// <summary>
        /// With select true, Select is yielded second, right after Tasks. The rest of both lists is
        /// the same and in the same order.
        /// </summary>
        public static IEnumerable<UICommandDefinition> GetBusinessComponentWorkWithComands(string site, bool select)
        {
            if (!select)
                return StandardCommandDefinitions.GetCommandDefinitions(site, new string[] { 
                    "Tasks",
                    "Insert", "Update", "Delete",
                    "Copy",
                    "Refresh", "Print", "Export", "ExportExcel",
                    "Relationships"});
            else
                return StandardCommandDefinitions.GetCommandDefinitions(site, new string[] { 
                    "Tasks",
                    "Select",
                    "Insert", "Update", "Delete",
                    "Copy",
                    "Refresh", "Print", "Export", "ExportExcel",
                    "Relationships"});
        }

        public static IEnumerable<UICommandDefinition> GetDataProviderCommands(string site)
        {
            return StandardCommandDefinitions.GetCommandDefinitions(site, new string[] { "Tasks", "Refresh", "Print", "Export", "ExportExcel" });
        }

        public static IEnumerable<UICommandDefinition> GetSubLevelCommands(string levelName, string site)
        {
            // Each copy of a standard definition is named levelName followed by its standard name,
            // so "Lines" gives "LinesSaveAndClose", "LinesAddLine" and so on.
            string[] names = new string[] {
                "SaveAndClose",
                "AddLine",
                "AddLineAndNew",
                "DeleteInstance",
            };

            // The lazy sequence is copied into a list first. Renaming during enumeration of the
            // lazy sequence itself would be lost, because enumerating it again would make fresh,
            // unrenamed copies.
            List<UICommandDefinition> commands = new List<UICommandDefinition>(StandardCommandDefinitions.GetCommandDefinitions(site, names));
            foreach (UICommandDefinition cmd in commands)
            {
                cmd.Name = levelName + cmd.Name;
            }
            return commands;
        }
    }
}
