/*
 * Shows a single user control as a form through a SimpleFormDefinition. OnBuiltUp creates that
 * definition from the SmartPart value at that moment and adds the commands from
 * GetUICommandDefinition under the definition's Site. SmartPart must be set before build-up and
 * Show called only after it, since m_FormDefinition is null until then.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.WorkItems;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// SimpleformWorkitem
    /// </summary>
    public abstract class SimplestWorkItem : ShortcutCommandWorkItem
    {
        #region Private Fields

        private SimpleFormDefinition m_FormDefinition;
        private ISimpleUserControl m_SmartPart;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Override to change the commands the form offers; site is the form definition's Site.
        /// </summary>
        protected virtual IEnumerable<UICommandDefinition> GetUICommandDefinition(string site)
        {
            return StandardCommandDefinitions.GetSimpleFormCommands(site);
        }

        #endregion

        #region Public Properties

        public ISimpleUserControl SmartPart
        {
            get { return m_SmartPart; }
            // Assigning after OnBuiltUp does not reach the form definition, which keeps the
            // control it was given.
            set { m_SmartPart = value; }
        }

        #endregion

        #region Public Methods

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            this.m_FormDefinition = new SimpleFormDefinition(this, m_SmartPart);
            this.m_FormDefinition.UICommandDefinitionContainer.Add(GetUICommandDefinition(m_FormDefinition.Site));
        }

        public SimpleFormDefinition FormDefinition
        {
            get { return this.m_FormDefinition; }
        }

        public virtual void Show(VallevanMode mode)
        {
            this.Activate();
            m_FormDefinition.Show(mode);
        } 
        #endregion
    }
}
