/*
 * A Command that also holds an optional key combination and the control it belongs to, so that
 * ShortcutCommandInvokerService can pick it when that key is pressed in that control's root form.
 * Both values may be passed to the constructor or set later through the properties.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;

namespace Vallevan.Practices.CompositeUI.Commands
{
    //this class follow the builder pattern as it use an unsupported objectbuilder policies
    // see http://www.codeplex.com/CompositeWPF/WorkItem/View.aspx?WorkItemId=1475
    public class ShortcutCommand : Command
    {
        Keys? m_ShortcutKeys;
        Control m_Host;

        public ShortcutCommand()
        {
        }

        public ShortcutCommand(Keys? shortcutKeys, Control host)
        {
            m_ShortcutKeys = shortcutKeys;
            m_Host = host;
        }

        public Keys? ShortcutKeys
        {
            get { return m_ShortcutKeys; }
            set {m_ShortcutKeys = value;}
        }

        public Control Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }
    }
}
