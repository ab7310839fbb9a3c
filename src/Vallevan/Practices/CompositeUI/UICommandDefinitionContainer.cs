/*
 * Collects UI command definitions grouped by site and hands them back filtered, with each folder
 * ahead of its commands. Adding a folder or category opens a new site, named its Site plus "."
 * plus its Name, records the definition as that site's owner and links it to the owner of its own
 * site. Other definitions are stored in their site's list at an optional position. Enumeration
 * drops definitions whose Name was passed to Delete or whose PermissionName list the current
 * thread principal fails, skips hidden folders and sites with nothing visible, and sets Parent and
 * ContextName on what it returns; the filtering runs anew on each enumeration.
 */
using System;
using System.Collections.Generic;
using Vallevan.Practices.CompositeUI.Services;
using System.Threading;
using System.Collections;
using Microsoft.Practices.CompositeUI;
using System.Security.Principal;

namespace Vallevan.Practices.CompositeUI
{
    public class UICommandDefinitionContainer : IEnumerable<UICommandDefinition>
    {

        private WorkItem m_WorkItem;
        /// <summary>
        /// Fetched from the work item's services on first use through the AuthorizationService
        /// property, not in the constructor.
        /// </summary>
        private IAuthorizationService m_AuthorizationService;
        /// <summary>
        /// Names passed to Delete; stays null until the first Delete, and InnerEnumerable treats
        /// null as no deletions.
        /// </summary>
        private Dictionary<string, string> m_DeletedList;
        /// <summary>
        /// Site name to its plain command definitions in display order; a folder's site gets an
        /// empty list as soon as the folder is added.
        /// </summary>
        private Dictionary<string, List<UICommandDefinition>> m_UICommandDefinitionDictionary = new Dictionary<string, List<UICommandDefinition>>();
        private List<IEnumerable<UICommandDefinition>> m_EnumerableList = new List<IEnumerable<UICommandDefinition>>();
        /// <summary>
        /// Site name to the folder or category that owns it, or null for a site first created by a
        /// plain command; enumeration walks these keys.
        /// </summary>
        private Dictionary<string, UICommandDefinition> m_Sites = new Dictionary<string, UICommandDefinition>();
        
        public UICommandDefinitionContainer(WorkItem workItem) 
        {
            m_WorkItem = workItem;
        }

        private IAuthorizationService AuthorizationService
        {
            get
            {
                if (m_AuthorizationService == null)
                {
                    m_AuthorizationService = m_WorkItem.Services.Get<IAuthorizationService>();
                }
                return m_AuthorizationService;
            }
        }

        private Dictionary<string, string> DeletedList
        {
            get
            {
                if (m_DeletedList == null)
                {
                    m_DeletedList = new Dictionary<string, string>();
                }
                return m_DeletedList;
            }
        }

        /// <summary>
        /// Deletion is by Name across every site and takes effect at the next enumeration; deleting
        /// the same name twice throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void Delete(string commandDefinitionName)
        {
            DeletedList.Add(commandDefinitionName, null);
        }

        public void Add(UICommandDefinition uiCommandDefinition)
        {
            this.Add(uiCommandDefinition, null);
        }


        public void Add(UICommandDefinition uiCommandDefinition, int? position)
        {
            List<UICommandDefinition> list = new List<UICommandDefinition>();
            list.Add(uiCommandDefinition);
            this.Add(list, position);
        }

        public void Add(IEnumerable<UICommandDefinition> uiCommandDefinitionEnumerable)
        {
            this.Add(uiCommandDefinitionEnumerable, null);
        }

        /// <summary>
        /// With position null every definition is appended, because position++ on a null int? stays
        /// null. With position 2 and three definitions they go in at indexes 2, 3 and 4 of their
        /// site lists; an index past a list's end throws ArgumentOutOfRangeException from
        /// List.Insert.
        /// </summary>
        public void Add(IEnumerable<UICommandDefinition> uiCommandDefinitionEnumerable, int? position)
        {
            foreach (UICommandDefinition uiCommandDefinition in uiCommandDefinitionEnumerable)
            {
                AddDefinitionToDictionary(uiCommandDefinition, position);
                // The next definition goes after this one, so the group keeps its order.
                position++;
            }
            // The source enumerable is recorded here but never read.
            m_EnumerableList.Add(uiCommandDefinitionEnumerable);
        }

        private void AddDefinitionToDictionary(UICommandDefinition uiCommandDefinition, int? position)
        {

            // Folders and categories are not put into any command list; they are found again only
            // through m_Sites.
            if (uiCommandDefinition.IsFolder || uiCommandDefinition.IsCategory)
            {
                String folderSite = uiCommandDefinition.Site + "." + uiCommandDefinition.Name;

                if (!m_UICommandDefinitionDictionary.ContainsKey(folderSite))
                {
                    m_UICommandDefinitionDictionary.Add(folderSite, new List<UICommandDefinition>());
                }

                // The site may already exist with a null owner because a command for it was added
                // first; the folder then takes over that site.
                if (m_Sites.ContainsKey(folderSite))
                {
                    m_Sites[folderSite] =  uiCommandDefinition;
                }
                else
                {
                    m_Sites.Add(folderSite, uiCommandDefinition);
                }

                UICommandDefinition parent;
                // The parent is linked only if it was added before this folder; TryGetValue yields
                // null otherwise, and Parent stays unset.
                m_Sites.TryGetValue(uiCommandDefinition.Site, out parent);

                if (parent != null)
                {
                    parent.HasFolderChild = true;
                    uiCommandDefinition.Parent = parent;
                }
            }
            else
            {
                if (m_UICommandDefinitionDictionary.ContainsKey(uiCommandDefinition.Site))
                {
                    if (position.HasValue)
                    {
                        m_UICommandDefinitionDictionary[uiCommandDefinition.Site].Insert(position.Value, uiCommandDefinition);
                    }
                    else
                    {
                        m_UICommandDefinitionDictionary[uiCommandDefinition.Site].Add(uiCommandDefinition);
                    }
                }
                else
                {

                    m_UICommandDefinitionDictionary.Add(uiCommandDefinition.Site, new List<UICommandDefinition>());
                    // Registers the site without an owner so enumeration still visits it; a folder
                    // added later for this site replaces the null.
                    m_Sites.Add(uiCommandDefinition.Site, null);
                    
                    if (position.HasValue)
                    {
                        m_UICommandDefinitionDictionary[uiCommandDefinition.Site].Insert(position.Value, uiCommandDefinition);
                    }
                    else
                    {
                        m_UICommandDefinitionDictionary[uiCommandDefinition.Site].Add(uiCommandDefinition);
                    }
                }

            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// For each site, a site owned by a hidden folder is skipped. Otherwise the site counts
        /// when one of its commands passes the filter or, for a folder, when HasVisibleItems finds
        /// something below it. The owner is returned first, then its commands. Example: folder F
        /// with no commands of its own but a visible subfolder G holding a permitted command is
        /// still returned.
        /// </summary>
        public IEnumerator<UICommandDefinition> GetEnumerator()
        {

            foreach (string site in m_Sites.Keys)
            {
                bool hasItemToProcess = false;
                // A hidden folder hides its site's commands with it.
                if (m_Sites[site] != null && !IsFolderVisible(m_Sites[site]))
                {
                    continue;
                }

                InnerEnumerable enumerable = new InnerEnumerable(m_UICommandDefinitionDictionary[site], m_DeletedList, AuthorizationService);

                // Only checks whether any command survives the filter; the same enumerable runs
                // again below, so the filter is evaluated a second time for the commands returned.
                foreach (UICommandDefinition uiCommandDefinition in enumerable)
                {
                    hasItemToProcess = true;
                    break;
                }

                if (!hasItemToProcess && m_Sites[site] != null)
                {
                    hasItemToProcess = HasVisibleItems(m_Sites[site]);
                }
                if (hasItemToProcess)
                {
                    if (m_Sites[site] != null)
                    {
                        m_Sites[site].ContextName = m_WorkItem.ID;
                        yield return m_Sites[site];
                    }

                    foreach (UICommandDefinition item in enumerable)
                    {
                        // Parent is overwritten on every enumeration; for a site without an owner
                        // it becomes null.
                        item.Parent = m_Sites[site];
                        item.ContextName = m_WorkItem.ID;
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for anything visible under a folder: a non-folder child counts at once, while a
        /// subfolder counts only if it is itself visible and, recursively, has visible items of its
        /// own.
        /// </summary>
        private bool HasVisibleItems(UICommandDefinition cmd)
        {
            List<UICommandDefinition> childs = GetChilds(cmd);
            bool visible = false;
            foreach (UICommandDefinition child in childs)
            {
                if (child.IsFolder)
                {
                    visible = IsFolderVisible(child) && HasVisibleItems(child);
                    if (!visible)
                    {
                        continue;
                    }
                }

                visible = true;
                break;
            }

            return visible;
        }

        /// <summary>
        /// A folder is shown only while neither it nor a folder above it is deleted or fails its
        /// permission list.
        /// </summary>
        private bool IsFolderVisible(UICommandDefinition folder)
        {
            // Runs the single folder through the same deleted-name and permission filter as
            // commands; the loop body runs at most once.
            foreach (UICommandDefinition visible in new InnerEnumerable(new UICommandDefinition[] { folder }, m_DeletedList, AuthorizationService))
            {
                return visible.Parent == null || IsFolderVisible(visible.Parent);
            }
            return false;
        }

        /// <summary>
        /// Gathers the definitions whose Parent is this folder from m_Sites, followed by its
        /// filtered commands; the subfolders are not filtered here, HasVisibleItems checks them
        /// itself.
        /// </summary>
        private List<UICommandDefinition> GetChilds(UICommandDefinition cmd)
        {
            List<UICommandDefinition> childs = new List<UICommandDefinition>();
            string site = cmd.Site + "." + cmd.Name;
            // The key exists because adding a folder always creates its site list.
            InnerEnumerable enumerable = new InnerEnumerable(m_UICommandDefinitionDictionary[site], m_DeletedList, AuthorizationService);

            
            foreach (UICommandDefinition folderChild in m_Sites.Values)
            {
                if (folderChild != null)
                {
                    if (folderChild.Parent != null)
                    {
                        if (folderChild.Parent == cmd)
                        {
                            childs.Add(folderChild);
                        }
                    }
                }
            }

            foreach (UICommandDefinition item in enumerable)
            {
                childs.Add(item);
            }
            return childs;
        }

        /// <summary>
        /// Filters lazily each time it is enumerated, so changes to the deleted list or to the
        /// principal's permissions show up on the next pass.
        /// </summary>
        private class InnerEnumerable : IEnumerable<UICommandDefinition>
        {
            private IAuthorizationService m_AuthorizationService;
            private Dictionary<string, string> m_DeletedList;

            private IEnumerable<UICommandDefinition> m_Enumerable;

            public InnerEnumerable(IEnumerable<UICommandDefinition>enumerable, Dictionary<string, string> deletedList, IAuthorizationService authorizationService)
            {
                m_Enumerable = enumerable;
                m_AuthorizationService = authorizationService;
                m_DeletedList = deletedList;
            }

            public IEnumerator<UICommandDefinition> GetEnumerator()
            {

                foreach (UICommandDefinition uiCommandDefinition in m_Enumerable)
                {
                    // A definition is dropped when its Name is deleted, or when PermissionName is
                    // set and Authorize fails for Thread.CurrentPrincipal; an empty PermissionName
                    // means no check.
                    if ((m_DeletedList != null && m_DeletedList.ContainsKey(uiCommandDefinition.Name)) || (!String.IsNullOrEmpty(uiCommandDefinition.PermissionName) && !Authorize(m_AuthorizationService, Thread.CurrentPrincipal, uiCommandDefinition.PermissionName)))
                    {
                        continue;
                    }
                    yield return uiCommandDefinition;
                }
            }

        /// <summary>
        /// PermissionName holds entries separated by ';', and all of them must hold; an entry
        /// starting with ! requires that permission to be denied. Example: "Edit; !ReadOnly" passes
        /// only when Edit is granted and ReadOnly is not. Empty entries are ignored, so ";;"
        /// passes.
        /// </summary>
        private bool Authorize(IAuthorizationService authorizationService, IPrincipal principal, string permissionNameList)
        {
            foreach(string permissionName in permissionNameList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Spaces around an entry are not part of the permission name.
                if (permissionName.Trim().StartsWith("!"))
                {
                    if (authorizationService.Authorize(principal, permissionName.Trim().Substring(1)))
                    {
                        return false;
                    }
                    
                }
                else
                {
                    if (!authorizationService.Authorize(principal, permissionName.Trim()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }


            IEnumerator IEnumerable.GetEnumerator()
            {
                throw new Exception("The method or operation is not implemented.");
            }

        }
    }
}
