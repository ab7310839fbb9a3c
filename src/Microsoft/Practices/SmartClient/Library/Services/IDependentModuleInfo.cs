/*
 * Declares a module description that also carries a name and a list of dependency strings.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Configuration;

namespace Microsoft.Practices.SmartClient.Library.Services {
    public interface IDependentModuleInfo : IModuleInfo {
        IList<string> Dependencies { get; }
        string Name { get; }
    }
}
