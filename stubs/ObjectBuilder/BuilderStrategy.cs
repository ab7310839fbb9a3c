// Stand-in for the outside object builder: a small working replacement written from what this
// library calls, not the original.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder
{
    public interface IBuilderContext
    {
        /// <summary>The strategy after the given one, or null at the end of the chain.</summary>
        BuilderStrategy GetNextInChain(BuilderStrategy current);
    }

    /// <summary>One step of a build-up; the base passes on to the next strategy.</summary>
    public abstract class BuilderStrategy
    {
        public virtual object BuildUp(IBuilderContext context, Type typeToBuild, object existing, string idToBuild)
        {
            BuilderStrategy next = context.GetNextInChain(this);
            return next == null ? existing : next.BuildUp(context, typeToBuild, existing, idToBuild);
        }
    }

    /// <summary>Runs its strategies in order over an existing object.</summary>
    public class Builder : IBuilderContext
    {
        private readonly List<BuilderStrategy> strategies = new List<BuilderStrategy>();

        public List<BuilderStrategy> Strategies { get { return strategies; } }

        public object BuildUp(Type typeToBuild, object existing, string idToBuild)
        {
            return strategies.Count == 0 ? existing : strategies[0].BuildUp(this, typeToBuild, existing, idToBuild);
        }

        public BuilderStrategy GetNextInChain(BuilderStrategy current)
        {
            int index = strategies.IndexOf(current) + 1;
            return index < strategies.Count ? strategies[index] : null;
        }
    }
}
