namespace Vallevan.Practices.CompositeUI.WorkItems
{
    /// <summary>
    /// Simple form work item that keeps an instance of the edited type in its state.
    /// </summary>
    /// <typeparam name="TSimpleType">The type of the edited instance.</typeparam>
    public class SimpleWorkItem<TSimpleType> : SimplestWorkItem
    {
        #region Public Methods

        public virtual void Show(TSimpleType simpleType, VallevanMode mode)
        {
            // Stored in State before showing, so the form reads the new instance.
            this.Instance = simpleType;
            this.Show(mode);
        }

        #endregion

        #region Public Properties

        public TSimpleType Instance
        {
            // A direct cast: an empty state throws for a value-type TSimpleType.
            get { return (TSimpleType)State["Instance"]; }
            set { State["Instance"] = value; }
        }

        #endregion
    }
}
