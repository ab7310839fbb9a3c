using Microsoft.Practices.ObjectBuilder;
using System.Reflection;

namespace Vallevan.Practices.CompositeUI.BuilderStrategies
{
    /// <summary>
    /// <para>Represents a builder strategy that invokes the methods marked with <see cref="OnBuiltUpAttribute"/> after the representation of the dependency injection is finished.</para>
    /// </summary>
    public class OnBuiltUpStrategy : BuilderStrategy
    {
        /// <summary>
        /// Invokes the methods marked with <see cref="OnBuiltUpAttribute"/>.
        /// </summary>
        /// <param name="context">Instance of <see cref="IBuilderContext"/> used as context of composition/</param>
        /// <param name="typeToBuild">Type of the object being composed.</param>
        /// <param name="existing">The object that has already been created.</param>
        /// <param name="idToBuild">Identifier for object being composed.</param>
        /// <returns><see cref="Object"/> instance built.</returns>
        public override object BuildUp(IBuilderContext context, System.Type typeToBuild, object existing, string idToBuild)
        {
            // Later strategies in the chain run inside base.BuildUp, so marked methods run only
            // after all injection is done.
            object target = base.BuildUp(context, typeToBuild, existing, idToBuild);

            foreach (MethodInfo methodInfo in existing.GetType().GetMethods())
                ExecuteInitializers(existing, methodInfo);

            return target;
        }

        /// <summary>
        /// Invokes the method on the specified instance when it is marked with <see cref="OnBuiltUpAttribute"/>.
        /// </summary>
        /// <param name="target"><see cref="Object"/> instance where the method will be invoked.</param>
        /// <param name="methodInfo"><see cref="MethodInfo"/> that represents the method.</param>
        private static void ExecuteInitializers(object target, MethodInfo methodInfo)
        {
            // Inherit is true, so overrides of a marked method are matched as well. GetMethods
            // only returns public methods.
            object[] attributes = methodInfo.GetCustomAttributes(typeof(OnBuiltUpAttribute), true);

            // Marked methods must take no parameters, or Invoke throws
            // TargetParameterCountException.
            if (attributes.Length > 0)
                methodInfo.Invoke(target, new object[] { });
        }
    }
}
