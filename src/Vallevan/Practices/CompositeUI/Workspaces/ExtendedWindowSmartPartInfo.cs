/*
 * Carries the extra settings that SelectionListWorkItemBase.ShowModal passes with a modal window:
 * the view to host it, the owning work item, the command definitions with their site and adapter,
 * and the start position. After the workspace's Show returns, ShowModal reads DialogResult and
 * returns the selected row only when it is OK.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI;

namespace Vallevan.Practices.CompositeUI.Workspaces
{
    [ToolboxBitmap(typeof(WindowSmartPartInfo), "WindowSmartPartInfo")]
    public class ExtendedWindowSmartPartInfo : WindowSmartPartInfo
    {
       private FormStartPosition m_StartPosition;
       private DialogResult m_DialogResult;
       private string m_Site;
       private IEnumerable<UICommandDefinition> m_UICommandDefinitionContainer;
       private IUICommandDefinitionAdapterService m_IUICommandDefinitionAdapterService;
       private WorkItem m_WorkItem;
       private IModalForm m_View;
       public IModalForm View
       {
           get{return m_View;}
           set{m_View = value;}
       }

       public WorkItem WorkItem
       {
           get { return m_WorkItem; }
           set { m_WorkItem = value; }
       }

       /// <summary>
       /// ShowModal treats any value other than OK as no selection and returns null.
       /// </summary>
       public DialogResult DialogResult
       {
           get { return m_DialogResult; }
           set { m_DialogResult = value; }
       }

       public FormStartPosition StartPosition
       {
           get{return m_StartPosition;}
           set{m_StartPosition = value;}
       }

       /// <summary>
       /// ShowModal assigns its own container here, not a copy, so a command added to that
       /// container later, such as Select, is seen by the next window.
       /// </summary>
       public IEnumerable<UICommandDefinition> UICommandDefinitions
       {
           get { return m_UICommandDefinitionContainer; }
           set { m_UICommandDefinitionContainer = value; }
       }

        public string UICommandsSite
        {
            get { return m_Site; }
            set { m_Site = value; }
        }

       public IUICommandDefinitionAdapterService UICommandDefinitionAdapterService
       {
           get { return m_IUICommandDefinitionAdapterService; }
           set { m_IUICommandDefinitionAdapterService = value; }
       }
    }
}
