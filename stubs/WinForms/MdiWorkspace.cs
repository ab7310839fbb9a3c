// Stand-in for the outside work-item framework: a small working replacement written from what
// this library calls, not the original.
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// Shows each smart part in an MDI child form of the container form; activating a child
    /// activates its smart part, and closing the child or disposing the smart part ends it.
    /// </summary>
    public class MdiWorkspace : Workspace<Control, SmartPartInfo>
    {
        private readonly Form container;
        private readonly Dictionary<Control, Form> children = new Dictionary<Control, Form>();

        public MdiWorkspace(Form container)
        {
            this.container = container;
            container.IsMdiContainer = true;
        }

        /// <summary>A smart part shown again keeps its child form.</summary>
        protected override void OnShow(Control smartPart, SmartPartInfo smartPartInfo)
        {
            Form child;
            if (!children.TryGetValue(smartPart, out child))
            {
                children[smartPart] = child = new Form();
                child.MdiParent = container;
                smartPart.Dock = DockStyle.Fill;
                child.Controls.Add(smartPart);
                child.Activated += delegate { SetActiveSmartPart(smartPart); RaiseSmartPartActivated(smartPart); };
                child.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    if (!e.Cancel) { children.Remove(smartPart); InnerSmartParts.Remove(smartPart); }
                };
                smartPart.Disposed += delegate { if (children.ContainsKey(smartPart)) CloseInternal(smartPart); };
            }
            child.Text = smartPartInfo.Title;
            child.Show();
            SetActiveSmartPart(smartPart);
            RaiseSmartPartActivated(smartPart);
        }

        protected override void OnActivate(Control smartPart)
        {
            children[smartPart].Activate();
        }

        protected override void OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo)
        {
            children[smartPart].Text = smartPartInfo.Title;
        }

        protected override void OnHide(Control smartPart)
        {
            children[smartPart].Hide();
        }

        protected override void OnClose(Control smartPart)
        {
            Form child = children[smartPart];
            children.Remove(smartPart);
            child.Close();
        }
    }
}
