/*
 * Lazily filters a command container to the definitions that apply to one VallevanMode; the
 * container is read afresh on each enumeration.
 */
using System.Collections.Generic;

namespace Vallevan.Practices.CompositeUI.Commands
{
    public class VisibleCommandEnumerable : IEnumerable<UICommandDefinition>
    {
        private VallevanMode m_Mode;
        private UICommandDefinitionContainer m_MenuEntries;

        public VisibleCommandEnumerable(VallevanMode mode, UICommandDefinitionContainer menuEntries)
        {
            this.m_Mode = mode;
            m_MenuEntries = menuEntries;
        }

        #region IEnumerable Members

        public IEnumerator<UICommandDefinition> GetEnumerator()
        {
            foreach (UICommandDefinition cmd in this.m_MenuEntries)
            {
                // Passes when AppliesTo holds every bit of the mode or is zero; e.g. Insert|Update
                // passes in Update mode but not in Delete mode.
                if ((cmd.AppliesTo & this.m_Mode) == m_Mode || cmd.AppliesTo == 0)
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
}
