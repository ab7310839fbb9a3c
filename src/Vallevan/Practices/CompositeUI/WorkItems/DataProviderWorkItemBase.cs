using System.Windows.Forms;
using System.Data;
using Vallevan.Practices.CompositeUI.Constants;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Base class for all DataProvider Work Items in the application. To use this
    /// class you should inherit from it instead of inheriting from <see cref="VallevanWorkItem"/>
    /// </summary>
    public abstract class DataProviderWorkItemBase<TControl> : MdiWorkItemBase
        where TControl : Control, ISmartPartInfoProvider, new()
    {
        #region Constants

        /// <summary>
        /// State key; the same string is used by the other work items for their shared dataset.
        /// </summary>
        private const string workWithDataSet = "WorkWithDataSet";

        private const string parameters = "DataProviderParameters";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProviderWorkItemBase"/> class.
        /// </summary>
        protected DataProviderWorkItemBase()
            : base("", new TControl())
		{
			// Site comes from the base class; the standard data-provider commands are registered
			// once per instance.
			UICommandDefinitionContainer.Add(StandardCommandDefinitions.GetDataProviderCommands(Site));
		}

        #endregion
    
        #region Public Properties

        /// <summary>
        /// Gets or sets the data set.
        /// </summary>
        /// <value>The data set.</value>
        public DataSet DataSet
        {
            // A direct cast: it returns null when the state is empty and throws if the state holds
            // something that is not a DataSet.
            get { return (DataSet)State[workWithDataSet]; }
            set { State[workWithDataSet] = value; }
        }

        /// <summary>
        /// Gets the dictionary of parameters used to build a DataSource.
        /// </summary>
        /// <value>The parameters.</value>
        public Dictionary<string, object> Parameters
        {
            get {
                Dictionary<string, object> parameters = (Dictionary<string, object>)State[DataProviderWorkItemBase<TControl>.parameters];
                
                // Lazily created and stored in State, so every caller shares and changes the same
                // dictionary.
                if (parameters == null)
                {
                    parameters = new Dictionary<string, object>();
                    State[DataProviderWorkItemBase<TControl>.parameters] = parameters;
                }
                
                return parameters;
            }
        } 

        #endregion
    }
}
