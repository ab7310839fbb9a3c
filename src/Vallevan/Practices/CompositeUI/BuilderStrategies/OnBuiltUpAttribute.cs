using System;

namespace Vallevan.Practices.CompositeUI.BuilderStrategies
{
    /// <summary>
    /// Custom Attribute to indicate that the Method must be invoked when dependency injection representation is finished.
    /// </summary>
    public sealed class OnBuiltUpAttribute : Attribute
    {
        /// <summary>
        /// Builds a new instance of the Vallevan.Practices.CompositeUI.BuilderStrategies.OnBuiltUpAttribute class.
        /// </summary>
        public OnBuiltUpAttribute() { }
    }
}
