// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    /// <summary>
    /// Named places where UI elements go (a tool strip, its item collection); a lookup climbs to
    /// the parent work items.
    /// </summary>
    public class UIExtensionSiteCollection
    {
        private readonly Dictionary<string, object> sites = new Dictionary<string, object>();
        private readonly WorkItem workItem;

        internal UIExtensionSiteCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public void RegisterSite(string siteName, object site)
        {
            sites[siteName] = site;
        }

        public void UnregisterSite(string siteName)
        {
            sites.Remove(siteName);
        }

        public bool Contains(string siteName)
        {
            return this[siteName] != null;
        }

        /// <summary>Null when no work item up the tree holds the site.</summary>
        public object this[string siteName]
        {
            get
            {
                object site;
                if (sites.TryGetValue(siteName, out site)) return site;
                return workItem.Parent == null ? null : workItem.Parent.UIExtensionSites[siteName];
            }
        }
    }
}
