using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Data;
using Microsoft.Practices.CompositeUI;
using Vallevan.Resources;
using System.Resources;
using System.ComponentModel;
using Vallevan.Practices.CompositeUI.Constants;
using Vallevan.Practices.CompositeUI.Services;


namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Base class for all work items in the application. To use this
    /// class you should inherit from it instead of inheriting from <see cref="VallevanWorkItem"/>
    /// </summary>
    [DesignerCategory("Code")]
    public abstract class FormWorkItemBase : LocalCommandWorkItem
    {
        /// <summary>
        /// State key under which the instance dataset is kept.
        /// </summary>
        public const string InstanceDataSet = "InstanceDataSet";

        /// <summary>
        /// Gets the root form definition for the FormWorkItem.
        /// The RootForm is parent-most table in the FormWorkitem.
        /// </summary>
        /// <value>The root form.</value>
        public abstract FormDefinition RootForm{get;}

        /// <summary>
        /// Creates the data set and populates its schema.
        /// </summary>
        /// <returns></returns>
        public abstract DataSet CreateDataSet();

        private System.Resources.ResourceManager m_ResourceManager = ResourcesManager.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormWorkItemBase"/> class.
        /// </summary>
        protected FormWorkItemBase()
        {
        }

        protected Dictionary<string, FormDefinition> m_FormDefinitionDictionary = new Dictionary<string, FormDefinition>();

        /// <summary>
        /// Gets the resource manager of the work item.
        /// </summary>
        /// <value>Work item resource manager.</value>
        protected ResourceManager ResourceManager
        {
            get { return m_ResourceManager; }
        }


        protected override void InitializeServices()
        {
            base.InitializeServices();
            
            // Gives each form work item its own shortcut service, bound to this instance.
            this.Services.Add<ShortcutCommandInvokerService>(new ShortcutCommandInvokerService(this));
        }

        public override void OnBuiltUp(string id)
        {
            base.OnBuiltUp(id);
            // The dataset is created after the base build-up, so derived CreateDataSet code can
            // rely on injected members. It replaces any dataset that was already in the state.
            State[InstanceDataSet] = this.CreateDataSet();
        }

        public DataSet DataSet
        {
            get { return State[InstanceDataSet] as DataSet; }
            set { State[InstanceDataSet] = value; }
        }
    }
}
